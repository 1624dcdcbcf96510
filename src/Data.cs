/*
 * Lazily created single shared instance that holds story flags and a respawn position, reached
 * through Instance().
 */
using UnityEngine;

public class Data
{
	public bool getandesen=false;//判断是否取得安德森剪刀
	public bool endgame=false;
	public Vector3 respawnpos=Vector3.zero;


	static Data instance;//定义数据类的实例化对象
	public static Data Instance()//定义访问数据类实例化对象开关函数
	{
		if(instance==null)
		instance=new Data();
		return instance;
	}


}

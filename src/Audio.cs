/*
 * Static wrappers that pass a sound path, together with the loop and fade flags, unchanged to
 * AudioManager to start or stop playback.
 */
using UnityEngine;

public class Audio: MonoBehaviour
{
	/// <summary>
	/// 开始播放音频
	/// </summary>
	/// <param name="audioPath">音频文件路径</param>
	public static void StartAudio(string audioPath, bool loop = true ,bool fadein=true)
	{
		AudioManager.PlayAudio(audioPath,loop,fadein);
	}	

	/// <summary>
	/// 关闭音频
	/// </summary>
	/// <param name="audioPath">音频文件路径</param>
	public static void EndAudio(string audioPath=null,bool fadeout=true)
	{
		AudioManager.StopAudio(audioPath,fadeout);
	}
}

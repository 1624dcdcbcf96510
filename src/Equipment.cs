/*
 * Three equipment slots chosen by a name string. SetVar puts Clone() of the new item, or null,
 * into the named slot and returns Clone() of the previous occupant. Equip and Unequip call it with
 * an item or with null. An unknown name changes no slot and returns null.
 */
using UnityEngine;
using System.Xml.Serialization;

public class Equipment
{
	public BaseItem Arms = null;
	public BaseItem Armor = null;
	public BaseItem Flashlight = null;

    //返回原物品, 若没有则返回null
	public BaseItem SetVar(string name, BaseItem item)	
	{
		BaseItem before = null;
		switch (name)
		{
			case "Arms": 
				if(Arms!=null)
				{
					// The previous item is captured before the slot is overwritten, so the caller
					// gets it back.
					before = Arms.Clone();
				}
				else
				{
					before = null;
				}
				Arms = item == null ? null : item.Clone();
				if(Arms!=null)
				{
					Debug.Log(Arms.itemNum);
				}
				break;
			case "Armor":
				if(Armor!=null)
				{
					before = Armor.Clone();
				}
				else
				{
					before = null;
				}
				Armor = item == null ? null : item.Clone();
				break;
			case "Flashlight":
				if(Flashlight!=null)
				{
					before = Flashlight.Clone();
				}
				else
				{
					before = null;
				}
				Flashlight = item == null ? null : item.Clone();
				break;
			default:
				Debug.Log("ERROR IN GetVar");
				break;
		}
		return before;
	}

    //装备新物品
	public BaseItem Equip(string name, BaseItem item)	
	{
		return SetVar(name, item);
	}

    //取消装备
	public BaseItem Unequip(string name)	
	{
		return SetVar(name, null);
	}
}

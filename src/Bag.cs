/*
 * Item list with a limit on distinct entries. Add merges into an entry with the same itemName, or
 * appends while under Capacity. Remove subtracts a count and drops an entry that reaches zero, and
 * RemoveAll deletes every entry named in a list. A null argument or any change refreshes the bag
 * panel grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bag 
{
	public List<BaseItem> itemList=new List<BaseItem>();	//物品列表
	public int Capacity=10;		//背包容量上限
	public const int MaxCapacity=20;	//背包容量上限最大值
	//加入物品函数, 成功返回true, 失败返回false
	public bool Add(BaseItem item)
	{
		if(item==null)
		{
			BagPanel.UpdateAllGrid();
			return true;
		}
		//如果物品有同类物品，则直接增加数量
		for (int i = 0; i < itemList.Count; i++)
		{
			// Merging adds to the stored entry's count; the passed object itself is not added to
			// the list.
			if (itemList[i].itemName == item.itemName)
			{
				itemList[i].itemNum += item.itemNum;
				BagPanel.UpdateAllGrid();
				return true;
			}
		}
		//没有同类物品，加入该物品
		if (itemList.Count < Capacity)
		{
			itemList.Add(item);
			BagPanel.UpdateAllGrid();
			return true;
		}
		// Fails only when the name is new and the list already holds Capacity entries; stacking
		// never fails.
		return false;
	}

	//移除物品, 移除成功true, 移除失败false
	//参数:物品,移除数量
	public bool Remove(BaseItem item,int delNum=1)
	{
		if(item==null)
		{
			BagPanel.UpdateAllGrid();
			return true;
		}

		//查询物品是否存在
		for (int i = 0; i < itemList.Count; i++)
		{
			if (itemList[i].itemName == item.itemName)
			{
				//如果数量够
				if (itemList[i].itemNum >= delNum)
				{
					itemList[i].itemNum -= delNum;
					//如果数量为0则移除这个物品
					if (itemList[i].itemNum <= 0)
					{
						itemList.RemoveAt(i);
					}
					BagPanel.UpdateAllGrid();
					return true;
				}
				//如果数量不够
				else
				{
					// Too small a stack fails and leaves it unchanged; for example, removing 3
					// from a stack of 2 returns false.
					return false;
				}
			}
		}
		return false;
	}

	//根据输入的物品列表, 从背包删除这些物品
	public bool RemoveAll(List<BaseItem> deleteItems)
	{
		if(deleteItems==null)
		{
			BagPanel.UpdateAllGrid();
			return true;
		}

		// Runs backwards so RemoveAt never shifts an entry that has not been checked yet.
		for (int i = itemList.Count - 1; i >= 0; i--)
		{
			for (int j = 0; j < deleteItems.Count; j++)
			{
				if (itemList[i].itemName == deleteItems[j].itemName)
				{
					itemList.RemoveAt(i);
					break;
				}
			}
		}
		BagPanel.UpdateAllGrid();
		return true;
	}
}

/*
 * Quest item with a description; its position in ItemManager.questInfos identifies it.
 */
using UnityEngine;


public class QuestItem : Item
{
	public string desc;
}

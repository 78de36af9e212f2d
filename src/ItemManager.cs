/*
 * Loads the item tables from Resources json/items into memory and answers equipment queries by
 * combining them with the user's equipped level in UserInfoManager. jsonDataLoad must run before
 * any getter. It fills the equipment categories as lists ordered by level, the quest item list and
 * the two field item lists. Equipment getters take a category number matching EQUIP_ITEM_CATEGORY
 * and read the stored value as a zero-based level, where a negative value means nothing is
 * equipped.
 */
using UnityEngine;
using System.Collections;
using GARVEVEX;


public class ItemManager : SingletonTemplete<ItemManager>
{
	/// <summary>
	/// Values 0 to 5 index mEquipItems, whose categories are read in the order of equip_item in the
	/// JSON; EQUIP_MAX is 6, the count.
	/// </summary>
	public enum EQUIP_ITEM_CATEGORY
	{
		EQUIP_HEAD = 0,
		EQUIP_ARMOR,
		EQUIP_GLOVE,
		EQUIP_BELT,
		EQUIP_SHIELD,
		EQUIP_SWORD,
		EQUIP_MAX
	};
	
	/// <summary>
	/// One ArrayList of ItemEquip for each category, ordered by level.
	/// </summary>
	private ArrayList mEquipItems = new ArrayList();

	public ArrayList questInfos { get; set; }

	public ArrayList fieldItemResponseSpeed { get; set; }
	public ArrayList fieldItemGoldUp { get; set; }
	
	/// <summary>
	/// Equipment categories are added to mEquipItems on every call, while the quest and field lists
	/// are built new each time.
	/// </summary>
	public void jsonDataLoad()
	{
		TextAsset itemsTextAsset = Resources.Load("json/items") as TextAsset;
		
		JSONObject json = new JSONObject(itemsTextAsset.text);

		//Equip
		JSONObject equipItemJson = json.GetField("equip_item");
		
		for (int i = 0; i < equipItemJson.list.Count; i++) {
			JSONObject categoryJson = equipItemJson.list[i];
			ArrayList objectArray = new ArrayList();
			for (int j = 0; j < categoryJson.list.Count; j++) {
				ItemEquip item = new ItemEquip();
				// The position within the category becomes the item's level index.
				item.index = j;
				item.name = categoryJson.list[j].GetField("name").str;
				// JSON numbers are read as floats and truncated to int.
				item.price = (int)categoryJson.list[j].GetField("price").n;
				item.atk = (int)categoryJson.list[j].GetField("atk").n;
				item.cha = (int)categoryJson.list[j].GetField("cha").n;
				item.image = categoryJson.list[j].GetField("image").str;
				item.icon = categoryJson.list[j].GetField("icon").str;
				objectArray.Add(item);
			}
			
			mEquipItems.Add(objectArray);
		}

		//Quest
		questInfos = new ArrayList();

		JSONObject questItemJson = json.GetField("quest_item");
		
		// Quest items get no index and keep 0; callers identify them by their position in
		// questInfos.
		for (int i = 0; i < questItemJson.list.Count; i++) {
			JSONObject categoryJson = questItemJson.list[i];

			QuestItem item = new QuestItem();
			item.name = categoryJson.GetField("name").str;
			item.price = (int)categoryJson.GetField("price").n;
			item.icon = categoryJson.GetField("icon").str;
			item.desc = categoryJson.GetField("desc").str;
			questInfos.Add(item);
		}

		//Field Item
		JSONObject fieldItemJson = json.GetField("field_item");
		
		JSONObject fieldResponseSpeedJson = fieldItemJson.GetField("response_speed");
		fieldItemResponseSpeed = new ArrayList();
		for (int i = 0; i < fieldResponseSpeedJson.list.Count; i++) {
			JSONObject categoryJson = fieldResponseSpeedJson.list[i];

			ItemField item = new ItemField();
			item.index = i;
			item.name = categoryJson.GetField("name").str;
			item.price = (int)categoryJson.GetField("price").n;
			item.icon = categoryJson.GetField("icon").str;
			item.value = (int)categoryJson.GetField("value").n;
			item.desc = categoryJson.GetField("desc").str;
			fieldItemResponseSpeed.Add(item);
		}
		
		JSONObject fieldGoldUpJson = fieldItemJson.GetField("gold_up");
		fieldItemGoldUp = new ArrayList();
		for (int i = 0; i < fieldGoldUpJson.list.Count; i++) {
			JSONObject categoryJson = fieldGoldUpJson.list[i];
			
			ItemField item = new ItemField();
			item.index = i;
			item.name = categoryJson.GetField("name").str;
			item.price = (int)categoryJson.GetField("price").n;
			item.icon = categoryJson.GetField("icon").str;
			item.value = (int)categoryJson.GetField("value").n;
			item.desc = categoryJson.GetField("desc").str;
			fieldItemGoldUp.Add(item);
		}
	}
	
	/// <summary>
	/// For example, a stored level of 2 in category 1 returns the third armor item, and -1 returns
	/// null.
	/// </summary>
	public ItemEquip getEquipItem(int category)
	{
		int index = UserInfoManager.Instance.getEquipItem(category);
		if (index >= 0) {
			ArrayList itemCategory = mEquipItems[category] as ArrayList;
			return itemCategory[index] as ItemEquip;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Returns the next level, held at the last item: with nothing equipped (-1) it gives the first
	/// item, and at the top it returns the current top item.
	/// </summary>
	public ItemEquip getNextEquipItem(int category)
	{
		int index = UserInfoManager.Instance.getEquipItem(category) + 1;
		ArrayList itemCategory = mEquipItems[category] as ArrayList;

		if (index >= itemCategory.Count) {
			return itemCategory[itemCategory.Count-1] as ItemEquip;
		} else {
			return itemCategory[index] as ItemEquip;
		}
	}
	
	/// <summary>
	/// True when the stored level is the last in the category or past it; with 3 items, level 2
	/// gives 3 &gt;= 3, so true.
	/// </summary>
	public bool isEquipMax(int category)
	{
		int index = UserInfoManager.Instance.getEquipItem(category);
		ArrayList itemCategory = mEquipItems[category] as ArrayList;

		if (index+1 >= itemCategory.Count) {
			return true;
		} else {
			return false;
		}
	}
}

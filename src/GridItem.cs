/*
 * On Awake, fills the UIGrid with one InventoryQuestItem prefab for each quest item the user has
 * bought, then lays the grid out.
 */
using UnityEngine;
using System.Collections;
using GARVEVEX;


public class GridItem : MonoBehaviour
{
	public GameObject mPrefebItem;

	void Awake()
	{
		updateItems();
	}

	private void updateItems()
	{
		ArrayList items = ItemManager.Instance.questInfos;
		for (int i = 0; i < items.Count; i++) {
			// Index i into questInfos is also the key for the bought count, so both must share the
			// same order.
			if (UserInfoManager.Instance.getQuestItemBuy(i) > 0) {
				Item questItem = items[i] as Item;
				GameObject item = Instantiate(mPrefebItem, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				item.transform.parent = transform;
				// Each instance is scaled to 90%.
				item.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);

				InventoryQuestItem inventoryQuestItem = item.GetComponent<InventoryQuestItem>();
				inventoryQuestItem.mLabelName.text = questItem.name;
				inventoryQuestItem.mSpriteIcon.spriteName = questItem.icon;
			}
		}

		// Reposition runs once after all rows are added, so it lays out the full set.
		GetComponent<UIGrid>().Reposition();
	}
}

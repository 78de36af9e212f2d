/*
 * Builds the shop list of quest items in the grid. Each item gets an empty holder named by its
 * index, holding prefab 2 if the item was bought and prefab 1 if not. mObjects keeps the holders
 * in questInfos order, so updateItem(index) can swap one row to the bought prefab in place.
 */
using UnityEngine;
using System.Collections;
using GARVEVEX;


public class ShopItemScrollView : MonoBehaviour
{
	public UIScrollView mScrollView;
	public GameObject mPrefebItem1;
	public GameObject mPrefebItem2;
	public UIGrid mGridView;
	
	/// <summary>
	/// Holders are indexed in the same order as ItemManager.questInfos.
	/// </summary>
	private ArrayList mObjects = new ArrayList();

	void Awake()
	{
		updateItems();
	}

	public void updateItems()
	{
		ArrayList items = ItemManager.Instance.questInfos;
		for (int i = 0; i < items.Count; i++) {
			Item item = items[i] as Item;

			if (UserInfoManager.Instance.getQuestItemBuy(i) > 0) {
				GameObject o = new GameObject();
				// The holder's name is its index as text, e.g. "3".
				o.name = i.ToString();
				o.transform.parent = mGridView.transform;
				o.transform.localPosition = new Vector3(0, 0, 0);
				o.transform.localScale = new Vector3(1, 1, 1);

				GameObject item_2 = Instantiate(mPrefebItem2, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				item_2.transform.parent = o.transform;
				item_2.transform.localScale = new Vector3(1, 1, 1);
				ShopItemLayout shopItemLayout_2 = item_2.GetComponent<ShopItemLayout>();
				shopItemLayout_2.labelName.text = item.name;
				shopItemLayout_2.labelGold.text = item.price.ToString();
				shopItemLayout_2.spriteIcon.spriteName = item.icon;

				mObjects.Add(o);

			} else {
				GameObject o = new GameObject();
				o.name = i.ToString();
				o.transform.parent = mGridView.transform;
				o.transform.localPosition = new Vector3(0, 0, 0);
				o.transform.localScale = new Vector3(1, 1, 1);

				GameObject item_1 = Instantiate(mPrefebItem1, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				item_1.transform.parent = o.transform;
				item_1.transform.localScale = new Vector3(1, 1, 1);
				// Unbought rows also carry their index as their own name.
				item_1.name = i.ToString();
				ShopItemLayout shopItemLayout_1 = item_1.GetComponent<ShopItemLayout>();
				shopItemLayout_1.labelName.text = item.name;
				shopItemLayout_1.labelGold.text = item.price.ToString();
				shopItemLayout_1.spriteIcon.spriteName = item.icon;
				
				mObjects.Add(o);
			}
		}
		
		// Resetting the scroll view after filling shows the list from its start.
		mScrollView.ResetPosition();
	}

	public void updateItem(int index)
	{
		GameObject o = mObjects[index] as GameObject;

		// The old row is fetched before the new one is parented, so this finds the row being
		// replaced.
		ShopItemLayout oldShopItemLayout = o.GetComponentInChildren<ShopItemLayout>();
		GameObject item_2 = Instantiate(mPrefebItem2, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		item_2.transform.parent = o.transform;
		// The new row takes the old row's local position and scale so the layout does not shift.
		item_2.transform.localPosition = oldShopItemLayout.gameObject.transform.localPosition;
		item_2.transform.localScale = oldShopItemLayout.gameObject.transform.localScale;
		item_2.name = index.ToString();
		ArrayList items = ItemManager.Instance.questInfos;
		Item questItem = items[index] as Item;
		ShopItemLayout shopItemLayout_2 = item_2.GetComponent<ShopItemLayout>();
		shopItemLayout_2.labelName.text = questItem.name;
		shopItemLayout_2.labelGold.text = questItem.price.ToString();
		shopItemLayout_2.spriteIcon.spriteName = questItem.icon;
		
		// Destroy takes effect at the end of the frame, after the new row is already in place.
		Destroy(oldShopItemLayout.gameObject);
	}
}

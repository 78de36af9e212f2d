/*
 * Fills one equipment row from an ItemEquip and forwards its buy button to the parent Scene.
 * setItemMaxLevel disables the button and shows an overlay.
 */
using UnityEngine;
using GARVEVEX;


public class ItemLayout : MonoBehaviour
{
	public UIButton mButton;
	public UILabel mLabelLevel;
	public UILabel mLabelName;
	public UILabel mLabelGold;
	public UILabel mLabelAtk;
	public UILabel mLabelCha;
	public GameObject mOverlay;
	public UISprite mSpriteIcon;

	public void updateLayout(ItemEquip item)
	{
		// The name label is optional; every other field must be assigned.
		if (mLabelName != null) {
			mLabelName.text = item.name;
		}

		mLabelAtk.text = item.atk.ToString();
		mLabelCha.text = item.cha.ToString();
		// The item's index is its level within its category, shown one-based, so index 0 reads as
		// level 1.
		mLabelLevel.text = string.Format(Strings.FORMAT_LEVEL, item.index + 1);
		// The icon atlas is loaded from Resources on every update before the sprite name is set.
		mSpriteIcon.atlas = Resources.Load("Atlas/item_icon", typeof(UIAtlas)) as UIAtlas;
		mSpriteIcon.spriteName = item.icon;
		mLabelGold.text = item.price.ToString();
	}

	public void setItemMaxLevel()
	{
		mButton.isEnabled = false;
		mOverlay.SetActive(true);
	}

	public void onEquipItemBuy()
	{
		Scene parent = GetComponentInParent<Scene>();
		// Sends this row's object so the Scene can tell which row was pressed.
		parent.SendMessage("onEquipItemBuy", gameObject);
	}
}

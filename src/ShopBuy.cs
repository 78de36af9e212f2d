/*
 * A reusable purchase popup: popupAnimation shows it filled from a QuestItem, and buying or
 * closing plays the close animation and then deactivates it.
 */
using UnityEngine;

public class ShopBuy : Layer
{
	public UILabel mLabelName;
	public UILabel mLabelDesc;
	public UILabel mLabelGold;
	public UISprite mSpriteIcon;
	public GameObject mSpriteBg;
	
	public override void onEndLayer()
	{
		onClose();
	}

	public void onPopupInEnd()
	{
	}
	
	public void onPoppupOutEnd()
	{
		gameObject.SetActive(false);
	}

	public void popupAnimation(QuestItem itemInfo)
	{
		gameObject.SetActive(true);
		AnimationUtil.PopupIn(mSpriteBg.gameObject, onPopupInEnd);
		mLabelName.text = itemInfo.name;
		mLabelGold.text = itemInfo.price.ToString();
		mLabelDesc.text = itemInfo.desc;
		mSpriteIcon.spriteName = itemInfo.icon;
	}
	
	public void onBuy()
	{
		// SendMessage asks the parent Shop to buy before the popup closes; the object is only
		// deactivated, so it can be shown again.
		GetComponentInParent<Shop>().SendMessage("onBuyItem");
		AnimationUtil.PopupOut(mSpriteBg.gameObject, onPoppupOutEnd);
	}
	
	public void onClose()
	{
		AnimationUtil.PopupOut(mSpriteBg.gameObject, onPoppupOutEnd);
	}
}

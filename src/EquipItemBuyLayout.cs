/*
 * Confirmation popup for buying an equipment item: popup fills the labels from an ItemEquip and
 * animates in, and the caller sets buyDelegate afterwards. onBuy and onCancel both animate out to
 * onPoppupOutEnd, which runs buyDelegate only if it is still set, so cancelling clears it first.
 */
using UnityEngine;

public class EquipItemBuyLayout : Layer
{
	public UISprite mSpriteIcon;
	public UILabel mLabelLevel;
	public UILabel mLabelName;
	public UILabel mLabelAtk;
	public UILabel mLabelCha;
	public UILabel mLabelGold;

	public GameObject mSpriteBg;			

	public delegate void buy();
	
	public buy buyDelegate {
		get;
		set;
	}
	
	public override void onEndLayer()
	{
		onCancel ();
	}
	
	public void onPoppupOutEnd()
	{
		// After onCancel this is null, so only onBuy leads to a purchase.
		if (buyDelegate != null) {
			buyDelegate();
		}
		gameObject.SetActive (false);
	}

	public void popup(ItemEquip item)
	{
		mLabelAtk.text = item.atk.ToString ();
		mLabelCha.text = item.cha.ToString ();
		mLabelName.text = item.name;
		// The level is shown one-based: item.index 0 displays as level 1.
		mLabelLevel.text = string.Format (Strings.FORMAT_LEVEL, item.index + 1);
		mSpriteIcon.spriteName = item.icon;
		mLabelGold.text = item.price.ToString ();
		
		gameObject.SetActive (true);
		AnimationUtil.PopupIn (mSpriteBg, null);
	}
	
	public void onBuy()
	{
		AnimationUtil.PopupOut (mSpriteBg, new EventDelegate.Callback(onPoppupOutEnd));
	}
	
	public void onCancel()
	{
		buyDelegate = null;
		AnimationUtil.PopupOut (mSpriteBg, new EventDelegate.Callback (onPoppupOutEnd));
	}
}

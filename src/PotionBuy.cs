/*
 * Potion popup showing a group of characters for one town: layout i gets character index townIndex
 * * 3 + i, e.g. town 2 gives indices 6, 7 and 8 with three layouts. usePotion, reached by message,
 * closes the popup and tells the parent Talk only when the chosen index matches the heroine passed
 * to popupAnimation.
 */
using UnityEngine;

public class PotionBuy : Layer
{
	public GameObject mSpriteBg;
	public PotionChLayout[] mLayouts;
	
	private int mHeroinIndex = 0;

	public override void onEndLayer()
	{
		onClose ();
	}
	
	public void onPopupInEnd()
	{
	}
	
	public void onPoppupOutEnd()
	{
		gameObject.SetActive(false);
	}
	
	public void popupAnimation(int townIndex, int heroinIndex)
	{
		mHeroinIndex = heroinIndex;
		
		for (int i = 0; i < mLayouts.Length; ++i) {
			mLayouts [i].setChIndex (townIndex * 3 + i);
		}
		gameObject.SetActive (true);
		
		AnimationUtil.PopupIn (mSpriteBg.gameObject, new EventDelegate.Callback(onPopupInEnd));
	}
	
	public void onClose()
	{
		AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEnd));
	}
	
	void usePotion(int chIndex)
	{
		if (chIndex == mHeroinIndex) {
			onClose();
			GetComponentInParent<Talk>().SendMessage("usePotion");
		}
	}
}

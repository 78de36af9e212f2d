/*
 * Shows and hides a plain popup: popupAnimation activates the object and animates mSpriteBg in,
 * and onClose animates it out, deactivating the object when the animation ends.
 */
using UnityEngine;

public class Bonus : Layer
{
	public GameObject mSpriteBg;
	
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

	public void popupAnimation()
	{
		gameObject.SetActive (true);
		AnimationUtil.PopupIn (mSpriteBg.gameObject, new EventDelegate.Callback(onPopupInEnd));
	}
	
	public void onClose()
	{
		AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEnd));
	}
}

/*
 * Progress popup for asset bundle downloads: setProgress sets the bar and an index/total label,
 * and downloadOk changes the button label to a fixed done text. onClose uses that label as its
 * state, closing only once it holds the done text and otherwise setting AssetBundleManager.isStop.
 */
using UnityEngine;

public class PopupDownloadAssetBundle : Layer
{
	public GameObject mSpriteBg;

	public UIProgressBar mProgressBar;
	public UILabel mLabelPercent;
	public UILabel mLabelButton;
	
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
	
	public void setProgress(float f, int index, int totalSize)
	{
		mProgressBar.value = f;
		mLabelPercent.text = string.Format("{0:D}/{1:D}", index, totalSize);
	}

	
	public void downloadOk()
	{
		mLabelButton.enabled = true;
		mLabelButton.text = "완료";
	}
	
	public void popupAnimation()
	{
		AnimationUtil.PopupIn (mSpriteBg.gameObject, new EventDelegate.Callback(onPopupInEnd));
	}
	
	public void onClose()
	{
		if (mLabelButton.text.Equals("완료")) {
			AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEnd));	
		} else {
			SingletonTemplete<AssetBundleManager>.Instance.isStop = true;
		}					
	}		
}

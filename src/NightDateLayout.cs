/*
 * Buttons of a night date offer: buying forwards onBuyDate to the parent Talk, and cancelling asks
 * in the shared OK/Cancel popup before popping the current scene.
 */
using UnityEngine;
using GARVEVEX;


public class NightDateLayout : MonoBehaviour
{
	public UILabel mLabelName;
	public UILabel mLabelText;
	public UILabel mLabelBtnText;
	public UILabel mLabelGold;

	public void onBuy()
	{
		Talk talk = GetComponentInParent<Talk>();
		talk.SendMessage("onBuyDate");
	}

	public void onCancel()
	{
		// The OK handler is set before the popup opens and replaces any earlier handler on that
		// shared popup.
		Base.instance.mPopupBoxOkCancel.delegateOK = onExit;
		Base.instance.mPopupBoxOkCancel.popupAnimation(Strings.MENT_NIGHT_DATE_EXIT);
	}

	private void onExit()
	{
		SceneManager.Instance.popScene();
	}
}

/*
 * Sends a gold button press, with this object, to onPressGoldButton on the nearest GoldEvent in
 * its parents.
 */
using UnityEngine;
using GARVEVEX;


public class GoldButton : MonoBehaviour
{
	public UILabel mLabelGold;
	public UIButton mBtnGold;

	public void onPressButton()
	{
		GetComponentInParent<GoldEvent>().SendMessage("onPressGoldButton", gameObject);
	}
}

/*
 * Gold event popup: each entry in mSpriteEnable and mButtons matches an event index, and
 * updateData reads UserInfoManager to mark finished events and disable their buttons. It redraws
 * on start, on opening, on refresh notifications while enabled, and when the app resumes. A press
 * disables that button at once and starts an SNS share for its index.
 */
using UnityEngine;

public class GoldEvent : Layer
{
	public GameObject[] mSpriteEnable;
	public GoldButton[] mButtons;
							
	public GameObject mSpriteBg;


	public override void OnEnable()
	{
		base.OnEnable ();
		
		// OnDisable removes the same handler, so a disabled popup receives no refresh calls.
		Base.RefreshNotification += 
		new Base.Notification (updateData);
	}
	
	public override void OnDisable()
	{
		base.OnDisable ();

		Base.RefreshNotification -= 
		new Base.Notification (updateData);		
	}
	
	public override void onEndLayer()
	{
		onClose ();
	}
	
	void Start () {	
		updateData ();
	}
	
	void OnApplicationPause (bool pause) {
		//activating application
		if (pause) {
		} else {
			updateData();
			Base.refresh();
		}
	}
	
	public void onPressGoldButton(GameObject button)
	{
		int index = int.Parse (button.name);
		// Disabled before the share starts, so a second press cannot start another share for the
		// same event.
		mButtons[index].mBtnGold.enabled = false;
		Base.instance.startSnsShare(index);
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
		updateData ();
	}
	
	private void updateData()
	{
		for (int i = 0; i < mSpriteEnable.Length; ++i) {
			bool isEvent = SingletonTemplete<UserInfoManager>.Instance.getGoldEventInfo(i);
			if(isEvent) {
				mSpriteEnable[i].SetActive(true);
				mButtons[i].mBtnGold.enabled = false;
				mButtons[i].mLabelGold.text = Integers.GOLD_EVENT[i].ToString();
			} else {
				mSpriteEnable[i].SetActive(false);
				mButtons[i].mBtnGold.enabled = true;
				mButtons[i].mLabelGold.text = Integers.GOLD_EVENT[i].ToString();
			}
		}
	}
	
	public void onClose()
	{
		AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEnd));
	}
	
	public void onGoldFree1()
	{
		Base.instance.showOfferWall1 ();			
	}
	
	public void onGoldFree2()
	{
		Base.instance.showOfferWall2 ();			
	}	
	
	public void onGoldFree3()
	{
		Base.instance.showOfferWall3 ();	
	}	
	
	public void onGoldFree4()
	{
		Base.instance.showOfferWall4 ();	
	}	
}

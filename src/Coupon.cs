/*
 * Runs coupon redemption as a chain of HTTP posts through WWWManager, each tagged with an id that
 * onHttpRequest switches on. Id 1 obtains a user id when none is stored, id 2 checks the typed
 * coupon, and id 3 asks to use it. On a "Y" reply to id 3 the rewards are granted and id 4
 * confirms the use. Each post shows the shared loading indicator, and every reply or disabling
 * hides it. isSuccess carries a granted reward through the close animation, so the parent is told
 * only after the popup has gone.
 */
using UnityEngine;
using System.Collections.Generic;
using IgaworksUnityAOS;

public class Coupon : Layer
{					
	public UILabel mLabelCoupon;
	public GameObject mSpriteBg;
	
	private string mUserId;
	/// <summary>
	/// Set only by useCoupon and consumed once by onPoppupOutEnd.
	/// </summary>
	private bool isSuccess = false;
	
	private string packageName = "com.welnebex.dungeon";
	
	public override void onEndLayer()
	{
		onClose ();
	}
		
	public void onPopupInEnd()
	{
	}

	/// <summary>
	/// Subscribed only while enabled, so replies that arrive after the popup is disabled are not
	/// handled here.
	/// </summary>
	public override void OnEnable() {
		WWWManager.Instance.OnHttpRequest += new WWWManager.HttpRequestDelegate(onHttpRequest);
		base.OnEnable ();
	}
	
	public override void OnDisable() {
		WWWManager.Instance.OnHttpRequest -= new WWWManager.HttpRequestDelegate(onHttpRequest);
		Base.instance.loading.SetActive (false);
		base.OnDisable ();
	}
	
	void onHttpRequest(int id, WWW www) {
		// Hidden before the error check so a failed request does not leave the loading indicator
		// showing.
		Base.instance.loading.SetActive (false);
			
		if (www.error != null) {
			print ("[Error] " + www.error);
			return;
		}
		
		try	{
			JSONObject json = new JSONObject(www.text);
			string code = json.GetField("code").str;
			string desc = json.GetField("desc").str;			
			switch(id) {
			case 1:
				if("Y".Equals(code)) {			
					mUserId = desc;
					SingletonTemplete<UserInfoManager>.Instance.setCouponUserId( desc );
				} else {
					// A rejected user-id request closes the popup, since every later request sends
					// mUserId.
					onClose();
				}												
				break;
			case 2:
				// Either of these codes moves on to readyCoupon; any other code shows desc to the
				// player and ends the chain.
				if("NUC".Equals(code) || "CTBU".Equals(code)) {
					// 쿠폰 유효, 사용 가능, 2차 인증 대상				
					readyCoupon();
				} else {
					Base.instance.popupBoxOk(desc);
				}
				break;
			case 3:
				// 쿠폰 사용 가능여부 체크
				if("Y".Equals(code)) {			
					useCoupon();															
				} else {
					Base.instance.popupBoxOk(desc);			
				}
				break;	
			case 4:
				if("Y".Equals(code)) {
					AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEnd));
				} else {
					Base.instance.popupBoxOk(desc);			
				}
				break;		
			}						
		} catch(UnityException e)	{
			print (e.Message);
		}
	}
		
	public void onPoppupOutEnd()
	{
		if(isSuccess) {
			isSuccess = false;
			// SendMessage reaches the parent Main's onBonus method by name.
			GetComponentInParent<Main>().SendMessage ("onBonus");			
		}
		gameObject.SetActive(false);
	}

	public void popupAnimation()
	{
		gameObject.SetActive (true);
		AnimationUtil.PopupIn (mSpriteBg.gameObject, new EventDelegate.Callback(onPopupInEnd));
		
		mUserId = SingletonTemplete<UserInfoManager>.Instance.getCouponUserId ();	
		// An empty stored id triggers request 1; otherwise the saved id is reused and no request
		// is sent.
		if (string.Empty.Equals (mUserId)) {
			Dictionary<string,string> data = new Dictionary<string,string> ();
			data.Add ("packageNm", packageName);				
			WWWManager.Instance.post (1, "http://coupon.example/becomeCoupon/init/excuteGenerateUser.ctv", data);
			Base.instance.loading.SetActive (true);
		}
	}
	
	public void onClose()
	{		
		AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEnd));
	}
	
	public void onCouponUse()
	{		
		Dictionary<string,string> data = new Dictionary<string, string> ();
		data.Add ("userId", mUserId);		
		data.Add ("packageNm", packageName);						
		data.Add ("couponNum", mLabelCoupon.text);		
		WWWManager.Instance.post (2, "http://coupon.example/becomeCoupon/couponUs/excuteChkCoupon.ctv", data); // post
		
		Base.instance.loading.SetActive (true);
	}
	
	private void readyCoupon() {
		Dictionary<string,string> data = new Dictionary<string, string> ();
		data.Add ("userId", mUserId);		
		data.Add ("packageNm", packageName);						
		data.Add ("couponNum", mLabelCoupon.text);	
		data.Add ("certFlag", "Y");		
		WWWManager.Instance.post (3, "http://coupon.example/becomeCoupon/couponUs/excuteUseCoupon.ctv", data); // post
		
		Base.instance.loading.SetActive (true);
	}
	
	private void useCoupon() {
		// The reward is granted locally before confirmation request 4 is sent; the popup closes
		// only when that confirmation replies "Y".
		SingletonTemplete<UserInfoManager>.Instance.addGold (5000);
		SingletonTemplete<UserInfoManager>.Instance.addQuestItemBuy (0);
		SingletonTemplete<UserInfoManager>.Instance.addQuestItemBuy (2);
		SingletonTemplete<UserInfoManager>.Instance.addQuestItemBuy (4);
		isSuccess = true;
				
		Base.refresh ();
		
		Dictionary<string,string> data = new Dictionary<string, string> ();
		data.Add ("userId", mUserId);		
		data.Add ("packageNm", packageName);						
		data.Add ("couponNum", mLabelCoupon.text);	
		WWWManager.Instance.post (4, "http://coupon.example/becomeCoupon/couponUs/excuteUseCouponConf.ctv", data); // post
		Base.instance.loading.SetActive (true);
	}
}

/*
 * Runs the main menu: it shows gold, starts the game flow, and opens the album, settings, coupon,
 * event, bonus and gold popups. While enabled, it listens to Base refresh notifications to redraw
 * the gold, and it shows any message the previous scene left in SceneData. The bottom ad is shown
 * while the menu is enabled and no layer is open.
 */
using UnityEngine;

public class Main : Scene {

	public	GoldEvent	mGoldEvent;
	public	Setting		mSetting;
	public	Coupon		mCoupon;
	public	Bonus		mBonus;

	public	UILabel		mGold;

	private string		mMessage;
	
	/// <summary>
	/// A message left by the previous scene is shown one second after arrival, also when the menu
	/// comes back from the stack; SceneData is then cleared for every scene.
	/// </summary>
	private void checkMessage() {
		object obj = SingletonTemplete<SceneData>.Instance.getValue("message");
		if (obj != null) {
			mMessage = (string)obj;
			Invoke("showMessage", 1.0f);
		}
		
		SingletonTemplete<SceneData>.Instance.clear();
	}
	private void showMessage() {
		Base.instance.popupBoxOk(mMessage);
	}
	
	private void OnEnable() {
		
		FenrivikPlugin.SetBottomAdVisible(true);
		FenrivikPlugin.upperAdmob();
		
		// Subscribed here and removed in OnDisable, so coming back to the menu does not add a
		// second handler. The removal matches on the same target and method.
		Base.RefreshNotification	+= new Base.Notification(this.updateGold);
		
		updateGold();
		// Gold is drawn before the message check, which also clears SceneData.
		checkMessage();
	}
	
	private void OnDisable() {
		FenrivikPlugin.SetBottomAdVisible(false);
		FenrivikPlugin.upperBannerAd();
		
		Base.RefreshNotification	-= new Base.Notification(this.updateGold);
	}
	
	private void onBonus() {
		mBonus.popupAnimation();
	}
	public void updateGold()	{
		mGold.text	= SingletonTemplete<UserInfoManager>.Instance.getGold().ToString();
	}

	public void onStart() {
		string nick = SingletonTemplete<UserInfoManager>.Instance.getNickname();

		// The checks run in order: an empty nickname asks for a name, then the prologue plays if
		// it has not been seen, then the tutorial, and only after that the world map.
		if (string.Empty.Equals(nick)) {
			Base.instance.popupNameInput();
		} else if (SingletonTemplete<UserInfoManager>.Instance.getPrologue() == false) {
			TalkObject talkObject	= new TalkObject();
			talkObject.talkType 	= Talk.TYPE_FILE;
			// The prologue script reaches the talk scene through SceneData.
			talkObject.filePath 	= "xml/prologue";

			SingletonTemplete<SceneData>.Instance.addValue(Strings.KEY_OBJECT, talkObject);
			Singleton<SceneManager>.Instance.pushScene("Talk");
		} else {
			if (SingletonTemplete<UserInfoManager>.Instance.getTutorial() == false) {
				Singleton<SceneManager>.Instance.pushScene("Tutorial");
			} else {	
				Singleton<SceneManager>.Instance.pushScene("WorldMap");
			}
		}
	}
	
	public void onAlbum() {
		Singleton<SceneManager>.Instance.pushScene("IllustEnding");
	}

	public void onOption() {
		mSetting.popupAnimation();
	}
	
	public void onCoupon() {
		mCoupon.popupAnimation();
	}
	
	public void onEvent() {
		mGoldEvent.popupAnimation();
	}
	
	public void onGold() {
		Base.instance.popupGold();
	}

	public override void addLayer(Layer layer) {
		base.addLayer(layer);
		
		FenrivikPlugin.SetBottomAdVisible(false);
	}
	
	public override void removeLayer(Layer layer) {
		base.removeLayer(layer);
		
		// The bottom ad comes back only when no layer is left open.
		if (getLayerCount() <= 0) {
			FenrivikPlugin.SetBottomAdVisible(true);
		}
	}
}

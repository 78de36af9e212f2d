/*
 * Settings popup: on opening it shows the stored nickname and sets the sound button sprites to
 * match the stored sound flag. onSoundOnOff flips the flag, swaps the sprites, and stops or starts
 * the main music. onNameChange saves the label text as the nickname and confirms it in a message
 * box.
 */
using UnityEngine;

using IgaworksUnityAOS;

public class Setting : Layer
{
	public UILabel mLabelName;
	public UIButton mBtnSound;	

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
		gameObject.SetActive (false);
	}

	public void popupAnimation()
	{
		gameObject.SetActive (true);
		AnimationUtil.PopupIn (mSpriteBg.gameObject, new EventDelegate.Callback(onPopupInEnd));
				
		mLabelName.text = SingletonTemplete<UserInfoManager>.Instance.getNickname ();		
		if (SingletonTemplete<UserInfoManager>.Instance.getSoundOnOff ()) {
			// The pressed sprite is always the opposite of the normal one.
			mBtnSound.normalSprite = "btn_p2_sound_on";
			mBtnSound.pressedSprite = "btn_p2_sound_off";			
		} else {
			mBtnSound.normalSprite = "btn_p2_sound_off";
			mBtnSound.pressedSprite = "btn_p2_sound_on";						
		}
	}
	
	public void onClose()
	{
		AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEnd));
	}
	
	public void onSoundOnOff()
	{
		if (SingletonTemplete<UserInfoManager>.Instance.getSoundOnOff ()) {
			mBtnSound.normalSprite = "btn_p2_sound_off";
			mBtnSound.pressedSprite = "btn_p2_sound_on";
			
			// Music stops before the flag is saved as off.
			Singleton<AudioManager>.Instance.StopMusic ();
						
			SingletonTemplete<UserInfoManager>.Instance.setSoundOnOff(false);
		} else {
			mBtnSound.normalSprite = "btn_p2_sound_on";
			mBtnSound.pressedSprite = "btn_p2_sound_off";
						
			SingletonTemplete<UserInfoManager>.Instance.setSoundOnOff(true);
			Singleton<AudioManager>.Instance.PlayMusic ("b_main");
		}
	}
	
	public void onNameChange ()
	{
		SingletonTemplete<UserInfoManager>.Instance.setNickname (mLabelName.text);
		string message = string.Format (Strings.MENT_NICKNAME_CHANGE, mLabelName.text);
		Base.instance.popupBoxOk (message);
	}
	
	public void OnXxx()
	{	
		// Opens the fixed page through Application.OpenURL.
		Application.OpenURL("http://provision.example/provision/provision.php?lang=ko");
	}	
}

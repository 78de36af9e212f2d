/*
 * Shared message box with OK and Cancel paths: the caller sets delegateOK and delegateCancel,
 * popupAnimation shows the text, and each button animates out to its own end handler. That handler
 * hides the box, clears both delegates and then calls the one that matches the button, so each
 * delegate runs at most once.
 */
using UnityEngine;

public class PopupBox : Layer
{
	public UILabel mLabelText;			
	public GameObject mSpriteBg;

	public delegate void onPopupBoxOK();
	public delegate void onPopupBoxCancel();	
	
	public onPopupBoxOK delegateOK {
		get;
		set;
	}
	
	public onPopupBoxCancel delegateCancel {
		get;
		set;
	}
		
	public override void onEndLayer()
	{
		// Ending the layer takes the Cancel path.
		onCancel ();
	}
	
	void Awake() {
		isStatic = true;
	}
	
	public void onPopupInEnd()
	{
	}
	
	public void onPoppupOutEndOK()
	{
		gameObject.SetActive(false);
		// Cleared before the call, which may open this box again with new delegates.
		onPopupBoxOK callback = delegateOK;
		delegateOK = null;
		delegateCancel = null;
		if (callback != null) {
			callback();
		}
	}
	
	public void onPoppupOutEndCancel()
	{
		gameObject.SetActive(false);
		// Cleared before the call, which may open this box again with new delegates.
		onPopupBoxCancel callback = delegateCancel;
		delegateOK = null;
		delegateCancel = null;
		if (callback != null) {
			callback();
		}
	}
	
	public void popupAnimation(string text)
	{
		mLabelText.text = text;
		AnimationUtil.PopupIn (mSpriteBg.gameObject, new EventDelegate.Callback(onPopupInEnd));
		
		gameObject.SetActive (true);
	}
	
	public void onOK()
	{
		AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEndOK));
	}
	
	public void onCancel()
	{
		AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEndCancel));
	}
}

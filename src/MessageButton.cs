/*
 * Shows a message object with its alpha tween restarted and hides it three seconds after the most
 * recent call.
 */
using UnityEngine;
using GARVEVEX;


public class MessageButton : MonoBehaviour
{
	public UILabel mLabelName;
	public UILabel mLabelValue;
	public GameObject mObjectMessage;

	public void showMessage()
	{
		mObjectMessage.GetComponent<TweenAlpha>().ResetToBeginning();
		mObjectMessage.GetComponent<TweenAlpha>().PlayForward();
		mObjectMessage.SetActive(true);
		
		// Cancelling the pending hide first means repeated presses restart the three-second timer
		// instead of hiding early.
		CancelInvoke("hideMessage");
		Invoke("hideMessage", 3.0f);
	}
	
	private void hideMessage()
	{
		mObjectMessage.SetActive(false);
	}
}

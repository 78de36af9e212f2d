/*
 * Shows a message bubble by fading its label and background in, then later fades both out and
 * destroys the whole object. showMessage must run before hideMessage, because only showMessage
 * looks up the child label and sprite.
 */
using UnityEngine;
using System.Collections;

public class DreamMessage : MonoBehaviour
{
	UILabel mLabelText;
	UISprite mSpriteBg;
	
	void Start () {
	}
	
	public void showMessage(int x, int y, string message)
	{
		mSpriteBg = GetComponentInChildren<UISprite>();
		mLabelText = GetComponentInChildren<UILabel>();

		StartCoroutine (showMessageCoroutine (x, y, message));
	}

	IEnumerator showMessageCoroutine(int x, int y, string message) {
		
		TweenAlpha alpha1 = TweenAlpha.Begin(mLabelText.gameObject, 0.5f, 1.0f);
		alpha1.from = 0.0f;
		
		TweenAlpha alpha2 = TweenAlpha.Begin(mSpriteBg.gameObject, 0.5f, 1.0f);
		alpha2.from = 0.0f;
		
		// y is negated, so callers pass a downward offset: (10, 20) places the label at (10, -20).
		mLabelText.transform.localPosition = new Vector3(x, -y, 1);
		mLabelText.text = message;
		
		yield return new WaitForSeconds(0.5f);
	}

	public void hideMessage()
	{
		StartCoroutine (hideMessageCoroutine ());
	}

	IEnumerator hideMessageCoroutine() {
		
		TweenAlpha alpha1 = TweenAlpha.Begin(mLabelText.gameObject, 0.25f, 0);
		alpha1.from = 1.0f;
		
		TweenAlpha alpha2 = TweenAlpha.Begin(mSpriteBg.gameObject, 0.25f, 0);
		alpha2.from = 1.0f;
		
		yield return new WaitForSeconds(0.5f);

		// Destruction waits 0.5 s, which outlasts the 0.25 s fade-outs.
		GameObject.Destroy(gameObject);
	}


}

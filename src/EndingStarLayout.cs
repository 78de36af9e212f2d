/*
 * Ending-star popup: popupAnimation activates it and pops the background in with a success sound;
 * onClose pops it out, then calls closeDelegate and deactivates it.
 */
using UnityEngine;

/*
 * エンディングスター獲得レイアウト
 */
public class EndingStarLayout : MonoBehaviour {
    public delegate void close();
    public close closeDelegate { get; set; }

	public UISprite mSpriteBg;

	public void onPopupInEnd()
	{
        Singleton<AudioManager>.Instance.Play ("e_success");
    }

	public void onPoppupOutEnd()
	{
		if (closeDelegate != null) 
		{
			closeDelegate();
		}
		gameObject.SetActive(false);
	}

	public void popupAnimation()
	{
        gameObject.SetActive(true);

        AnimationUtil.PopupIn(mSpriteBg.gameObject, onPopupInEnd);
    }

	public void onClose()
	{
        AnimationUtil.PopupOut(mSpriteBg.gameObject, onPoppupOutEnd);
    }
}

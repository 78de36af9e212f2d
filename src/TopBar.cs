/*
 * Top bar showing a title and the user's gold; it redraws the gold on Base.RefreshNotification
 * only while enabled.
 */
using UnityEngine;
using GARVEVEX;


public class TopBar : MonoBehaviour
{
	public UILabel mTitle;
	public UILabel mGold;

	public delegate void back();
	public back delegateBack { get; set; }

	void Start()
	{

	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps one handler for each active bar, and
	/// the gold is drawn at once on enable.
	/// </summary>
	void OnEnable()
	{
		Base.RefreshNotification += updateGold;
		updateGold();
	}

	void OnDisable()
	{
		Base.RefreshNotification -= updateGold;
	}

	public void setTitle(string title)
	{
		mTitle.text = title;
	}

	public void updateGold()
	{
		mGold.text = UserInfoManager.Instance.getGold().ToString();
	}

	/// <summary>
	/// A set delegateBack takes over the back action; without it, the current scene is popped.
	/// </summary>
	public void onBack()
	{
		if (delegateBack != null) {
			delegateBack();
		} else {
			SceneManager.Instance.popScene();
		}
	}

	public void onGold()
	{
		Base.instance.popupGold();
	}
}

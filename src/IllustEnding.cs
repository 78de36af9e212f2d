/*
 * Runs the album, with one tab for illustrations and one for endings. Each unlocked entry shows
 * its own button sprite. Tapping an unlocked illustration downloads its asset bundle and fades it
 * in over the list. Tapping an unlocked ending downloads a list of bundles and then pushes the
 * talk scene with that ending's script. The AssetBundleManager callbacks are shared singleton
 * state, so Start clears them and onClickEndingButton sets only the completion callback. While any
 * layer is open, the banner ad is hidden.
 */
using UnityEngine;
using System.Collections;

public class IllustEnding : EventManager {

	public	GameObject		btn_illust;
	public	GameObject		btn_ending;
	public	GameObject		illust;
	public	GameObject		ending;

	public	GameObject[]	object_Illust_Button;
	public	GameObject[]	object_Ending_Button;

	public	GameObject		Illust_Object;
	public 	UI2DSprite		Illust_Sprite;
	public	Sprite[]		img;

	public UIScrollView	list_illust;

	/// <summary>
	/// Set from the ending button's name and read by onDownLoadComplete once the download finishes.
	/// </summary>
	private	int				mSelectEndingIndex;
	
	// Use this for initialization
	void Start () 
	{
		GetComponentInChildren<TopBar>().setTitle(Strings.TITLE_ALbUM);

		IllustUIupdate();

		illust.SetActive(true);
		ending.SetActive(false);

		btn_illust.GetComponent<UIButton>().normalSprite = "btn_p16_tab1_sel";
		btn_ending.GetComponent<UIButton>().normalSprite = "btn_p16_tab2_off";

		// Clears any download callbacks an earlier scene left on the shared manager, so none of
		// them fire here.
		SingletonTemplete<AssetBundleManager>.Instance.downloadProgress			= null;
		SingletonTemplete<AssetBundleManager>.Instance.downloadComplete 		= null;
		SingletonTemplete<AssetBundleManager>.Instance.downloadFailed			= null;
	}

	public void onClickIllust(UIButton button) {
		updateUI(button.name);
	}

	IEnumerator showIllust(GameObject gameObject, int index) {
		// The button stays disabled until the bundle has loaded and the fade has started, so
		// repeated taps cannot start extra downloads.
		gameObject.GetComponent<UIButton>().enabled = false;

		// Waits for the bundle, which is fetched from the base address plus the illustration's
		// name at ASSETBUNDLE_VERSION.
		yield return StartCoroutine(SingletonTemplete<AssetBundleManager>.Instance.assetBundleRequest("http://assets.example/Dungeon/Android/" + Strings.IMAGES_ILLUST[index], Integers.ASSETBUNDLE_VERSION));

		// Alpha starts at 0 so the fade begins from transparent; onClickIllustInBtnBack waits for
		// it to reach 1.
		Illust_Sprite.alpha				= 0;
		Illust_Object.SetActive(true);

		Illust_Sprite.sprite2D 			= SingletonTemplete<AssetBundleManager>.Instance.getObject(Strings.IMAGES_ILLUST[index], typeof(Sprite)) as Sprite;
		AnimationUtil.FadeIn(Illust_Sprite.gameObject);

		gameObject.GetComponent<UIButton>().enabled = true;
	}

	public override void OnClick(GameObject gui) 
	{
		// The tapped object's name is its index into Strings.IMAGES_ILLUST. A tap on a locked
		// illustration is ignored.
		int index = int.Parse(gui.name); 

		if (SingletonTemplete<UserInfoManager>.Instance.getIsOpenIllust(Strings.IMAGES_ILLUST[index]))
		{
			StartCoroutine(showIllust(gui, index));
		}
		else
		{
			return;
		}
	}

	public void onClickIllustInBtnBack() {
		// Taps before the fade-in ends are ignored, so the viewer cannot be closed halfway through
		// the fade.
		if (Illust_Sprite.alpha >= 1.0f)
			Illust_Object.SetActive(false);
	}

	private void onDownLoadComplete() {
		// Cleared, so a later illustration download does not replay the ending.
		SingletonTemplete<AssetBundleManager>.Instance.downloadComplete 		= null;
		TalkObject talkObject	= new TalkObject();
		talkObject.talkType 	= Talk.TYPE_FILE;
		// Button names count from 0 and script names from 1, so ending 0 loads xml/ending_final1.
		talkObject.filePath 	= string.Format("xml/ending_final{0}", mSelectEndingIndex + 1);
	
		SingletonTemplete<SceneData>.Instance.addValue(Strings.KEY_OBJECT, talkObject);
		// pushScene keeps the album on the stack to return to.
		Singleton<SceneManager>.Instance.pushScene("Talk");
	}

	public void onClickEndingButton(GameObject button) {
		mSelectEndingIndex	= int.Parse(button.name);
		// Tapping a locked ending does nothing.
		if (SingletonTemplete<UserInfoManager>.Instance.getIsOpenEnding(mSelectEndingIndex)) {
			SingletonTemplete<AssetBundleManager>.Instance.downloadProgress			= null;
			// Only completion is handled; the progress and failure callbacks are cleared.
			SingletonTemplete<AssetBundleManager>.Instance.downloadComplete 		= new AssetBundleManager.OnDownLoadNotification(this.onDownLoadComplete);
			SingletonTemplete<AssetBundleManager>.Instance.downloadFailed			= null;

			// Each entry of DOWNLOAD_LIST(2) gets the same base address in front of it.
			string[] downloadList = Strings.DOWNLOAD_LIST(2);
			string[] downloadUrl  = new string[downloadList.Length];
			for (int i = 0; i < downloadList.Length; i++) {
				downloadUrl[i] = string.Format("{0}{1}", "http://assets.example/Dungeon/Android/", downloadList[i]);
			}

			StartCoroutine(SingletonTemplete<AssetBundleManager>.Instance.assetBundleRequestArray(downloadUrl, Integers.ASSETBUNDLE_VERSION));
		}
	}

	public override void addLayer(Layer layer) {
		base.addLayer(layer);
		
		// Each layer that opens hides the banner.
		FenrivikPlugin.setBannerAdVisible(false);
	}
	
	public override void removeLayer(Layer layer) {
		base.removeLayer(layer);
		
		// The banner comes back only when the last layer closes.
		if (getLayerCount() <= 0) {
			FenrivikPlugin.setBannerAdVisible(true);
		}
		
	}

	private void updateUI(string name)
	{
		// Any name other than btn_illust selects the ending tab.
		if (name.Equals("btn_illust"))
		{
			illust.SetActive(true);
			ending.SetActive(false);
			
			btn_illust.GetComponent<UIButton>().normalSprite = "btn_p16_tab1_sel";
			btn_ending.GetComponent<UIButton>().normalSprite = "btn_p16_tab2_off";

			// The illustration list scrolls back to its start each time this tab is chosen.
			list_illust.GetComponent<UIScrollView>().ResetPosition();

			IllustUIupdate();
			
		}
		else
		{
			illust.SetActive(false);
			ending.SetActive(true);
			
			btn_illust.GetComponent<UIButton>().normalSprite = "btn_p16_tab1_off";
			btn_ending.GetComponent<UIButton>().normalSprite = "btn_p16_tab2_sel";
			
			EndingUIupdate();
		}	
	}

	private void EndingUIupdate()
	{
		// Exactly four endings are checked, so object_Ending_Button and IMAGES_ENDING_BUTTON need
		// at least four entries. Locked buttons keep the sprite set in the scene.
		for (int i=0; i<4;i++) {
			if (SingletonTemplete<UserInfoManager>.Instance.getIsOpenEnding(i)) {
				object_Ending_Button[i].GetComponent<UIButton>().normalSprite = Strings.IMAGES_ENDING_BUTTON[i];
			}
		}
	}

	private void IllustUIupdate()
	{
		// object_Illust_Button and IMAGES_ILLUST_BUTTON must be at least as long as IMAGES_ILLUST.
		for (int i=0; i<Strings.IMAGES_ILLUST.Length;i++)
		{
			if (SingletonTemplete<UserInfoManager>.Instance.getIsOpenIllust(Strings.IMAGES_ILLUST[i])) {
				object_Illust_Button[i].GetComponent<UIButton>().normalSprite = Strings.IMAGES_ILLUST_BUTTON[i];
			}
		}
	}

	public void onIllustSave() {
		// The current tick count gives each saved file a distinct name.
		string filename = "screenshot_" + System.DateTime.Now.Ticks + ".png";
		ScreenshotManager.SaveScreenshot (filename,"MyScreenshots","jpg");
		
		// The toast names the file that was just saved.
		FenrivikPlugin.showSimpleToast(string.Format("[{0}] 저장되었습니다.", filename));
	}
}

/*
 * Shows the town screen for the current play town. Each enable rebuilds it from the saved day and
 * phase: label, button sprites, background, three heroine talk slots with quest icons, and
 * happy-ending markers. Start points the asset-bundle manager's callbacks at the download popup,
 * downloads the town's bundles, and runs the day-based review and ad prompts. onClick sends the
 * player to Talk, Dungeon, Shop or Field. Ending a turn moves the phase or day forward and
 * redraws. Every town has three heroines and six quests, so per-town indices step by 3 and 6.
 */
using UnityEngine;

public class Town : Scene
{
	private int mTownIndex;

	public UILabel mLabelDay;
	public UI2DSprite mBackground;
	public UIButton[] mButtons;
	public UIButton[] mTalkButtons;
	public UISprite[] mCompleteIcons;
	public UISprite[] mQuestIcons;
	public GameObject[] mQuestIconPositions;

	public GameObject mSpriteNight;

	private int mSelectButtonIndex;
	/// <summary>
	/// One slot per heroine, rebuilt from scratch on every updateUI call.
	/// </summary>
	private TalkObject[] mTalkObject = new TalkObject[3];

	public PopupDownloadAssetBundle mPopupDownload;

	// Also when shown again after a talk or another scene, where the saved day and time may have
	// moved on. The town index must be set before updateUI, because every per-town table lookup
	// uses it.
	void OnEnable ()
	{
		mTownIndex = SingletonTemplete<UserInfoManager>.Instance.getPlayTown();
		updateUI();
	}

	void Start()
	{
		//다운로드 세팅
		SingletonTemplete<AssetBundleManager>.Instance.downloadProgress = new AssetBundleManager.OnDownLoadProgress (onDownLoadProgress);
		// The delegates are assigned, not added, so the manager reports only to these three
		// handlers until something else assigns new ones.
		SingletonTemplete<AssetBundleManager>.Instance.downloadComplete = new AssetBundleManager.OnDownLoadNotification (onDownLoadComplete);
		SingletonTemplete<AssetBundleManager>.Instance.downloadFailed = new AssetBundleManager.OnDownLoadNotification (onDownLoadFailed);

		//다운로드
		string[] urlArray = Strings.DOWNLOAD_LIST (mTownIndex);
		string[] realUrlArray = new string[urlArray.Length];
		for (int i = 0; i < urlArray.Length; i++) {
			// Each relative name from the town's list gets the host path in front of it.
			realUrlArray [i] = string.Format ("{0}{1}", "https://assets.example/Dungeon/Android/", urlArray [i]);
		}
		// mTownIndex is already set here because Unity calls OnEnable before Start.
		StartCoroutine (SingletonTemplete<AssetBundleManager>.Instance.assetBundleRequestArray (realUrlArray, Integers.ASSETBUNDLE_VERSION));

		//후기유도
		reviewCheck ();

		//중간광고
		adCheck ();
	}

	void reviewCheck ()
	{
		if (!SingletonTemplete<UserInfoManager>.Instance.getReview ()) {
			int playDay = SingletonTemplete<UserInfoManager>.Instance.getPlayDay ();
			// The review-check flag works as a once-per-day latch. It is set when the prompt shows
			// on day index 3 or 9 and cleared on any other day, so reopening the town on those
			// days does not prompt twice.
			if (playDay == 3 || playDay == 9) {
				if (!SingletonTemplete<UserInfoManager>.Instance.getReviewCheck ()) {
					SingletonTemplete<UserInfoManager>.Instance.setReviewCheck (true);
					FenrivikPlugin.sendAppReview (Strings.MENT_REVIEW, "com.welnebex.dungeon");
				}
			} else {
				SingletonTemplete<UserInfoManager>.Instance.setReviewCheck (false);
			}
		}
	}

	void adCheck ()
	{
		int playDay = SingletonTemplete<UserInfoManager>.Instance.getPlayDay ();
		// Same latch pattern as the review prompt, on day indices 5 and 12.
		if (playDay == 5 || playDay == 12) {
			if (!SingletonTemplete<UserInfoManager>.Instance.getMiddleAdCheck ()) {
				SingletonTemplete<UserInfoManager>.Instance.setMiddleAdCheck (true);
				FenrivikPlugin.showMiddleAd ();
			}
		} else {
			SingletonTemplete<UserInfoManager>.Instance.setMiddleAdCheck (false);
		}
	}

	void onDownLoadProgress (float f, int index, int totalSize)
	{
		// The first progress report opens and animates the popup; later ones only move the bar.
		if (!mPopupDownload.gameObject.activeSelf) {
			mPopupDownload.gameObject.SetActive (true);
			mPopupDownload.popupAnimation ();
		}

		mPopupDownload.setProgress (f, index, totalSize);
	}

	void onDownLoadComplete ()
	{
		// If no progress was ever reported, the popup is still closed and nothing is shown.
		if (mPopupDownload.gameObject.activeSelf) {
			mPopupDownload.downloadOk ();
		}
	}

	void onDownLoadFailed ()
	{
		// A failed download leaves the town by popping its scene.
		SceneManager.Instance.popScene ();
	}

	void updateUI ()
	{
		int playDay = SingletonTemplete<UserInfoManager>.Instance.getPlayDay ();
		int playProcess = SingletonTemplete<UserInfoManager>.Instance.getPlayProcess ();

		// TOWN_PROCESS maps the saved phase to DAY or NIGHT.
		int dayNight = Integers.TOWN_PROCESS [playProcess];

		mLabelDay.text = string.Format (Strings.FORMAT_DAY, playDay + 1, Strings.DAY_NIGHT [dayNight]);
		GetComponentInChildren<TopBar> ().setTitle (Strings.TITLE_TOWN [mTownIndex]);

		//mTalkObject 초기화 (시간에 따른)
		for (int i = 0; i < mQuestIcons.Length; i++) {
			// POSITION_QUEST_ICON holds x,y pairs per town, so slot i reads columns 2i and 2i+1,
			// e.g. slot 1 reads columns 2 and 3.
			mQuestIconPositions [i].transform.localPosition = new Vector3 (Integers.POSITION_QUEST_ICON [mTownIndex, i * 2], Integers.POSITION_QUEST_ICON [mTownIndex, i * 2 + 1], 0f);
			mQuestIcons [i].gameObject.SetActive (false);
		}

		for (int i = 0; i < mTalkObject.Length; i++) {
			mTalkObject [i] = new TalkObject ();
			// Town index times three plus slot, e.g. town 1 slot 2 is heroine 5.
			mTalkObject [i].heroinIndex = getHeroinIndex (i);
		}

		// Past the last day, button 0 shows the open-dungeon sprite.
		if (SingletonTemplete<UserInfoManager>.Instance.getPlayDay () + 1 > Integers.DAY_MAX) {
			mButtons [0].normalSprite = "btn_map_dungeon_open";
		}

		mBackground.sprite2D = Resources.Load<Sprite> (Strings.IMAGES_TOWN_BACKGROUND [mTownIndex]);

		//아침
		if (dayNight == Integers.DAY) {
			mSpriteNight.SetActive (false);

			// Starts at 1 so button 0 keeps its sprite from above.
			for (int i = 1; i < mButtons.Length; i++) {
				mButtons [i].normalSprite = Strings.IMAGES_TOWN_BUTTON [mTownIndex, i];
			}

			for (int j = 0; j < mTalkObject.Length; j++) {
				mTalkObject [j].talkType = Talk.TYPE_DAY_TALK;
			}

			//퀘스트 체크
			for (int i = mTownIndex * 6; i < (mTownIndex + 1) * 6; i++) {
				// Town t owns quests 6t to 6t+5, e.g. town 1 checks 6 to 11. chIndex minus three
				// times the town gives the slot 0 to 2.
				Quest questPlay = (Quest)SingletonTemplete<QuestManager>.Instance.questsForList [i];
				int charIndex = questPlay.chIndex - mTownIndex * 3;
				//퀘스트 시작 조건
				if (questPlay.startDay == playDay + 1) {
					// An untouched quest is offered only on its exact start day. An in-progress
					// one can be finished from its end day on. If two quests of one heroine
					// qualify, the later index overwrites the slot.
					if (SingletonTemplete<UserInfoManager>.Instance.getQuestProcess (i) == UserInfoManager.QUEST_NONE) {
						mTalkObject [charIndex].talkType = Talk.TYPE_QUEST_START;
						mTalkObject [charIndex].questIndex = i;
						mQuestIcons [charIndex].gameObject.SetActive (true);
						mQuestIcons [charIndex].spriteName = "map_quest";
						mQuestIcons [charIndex].GetComponent<Animation> ().Play ("PingPong");
						mQuestIcons [charIndex].GetComponent<Animation> ().wrapMode = WrapMode.Loop;
					}
					//퀘스트 완료 조건
				} else if (questPlay.endDay <= playDay + 1) {
					if (SingletonTemplete<UserInfoManager>.Instance.getQuestProcess (i) == UserInfoManager.QUEST_ING) {
						mTalkObject [charIndex].talkType = Talk.TYPE_QUEST_END;
						mTalkObject [charIndex].questIndex = i;
						mQuestIcons [charIndex].gameObject.SetActive (true);
						mQuestIcons [charIndex].spriteName = "map_quest_end";
						mQuestIcons [charIndex].GetComponent<Animation> ().Play ("PingPong");
						mQuestIcons [charIndex].GetComponent<Animation> ().wrapMode = WrapMode.Loop;
					}
				}
			}

			//밤
		} else if (dayNight == Integers.NIGHT) {
			mSpriteNight.SetActive (true);

			for (int i = 1; i < mButtons.Length; i++) {
				// Night sprites use the day names with a _2 suffix.
				mButtons [i].normalSprite = Strings.IMAGES_TOWN_BUTTON [mTownIndex, i] + "_2";
			}

			// Night overrides every talk type to TYPE_NIGHT_TALK, so quests are never offered or
			// completed at night.
			for (int j = 0; j < mTalkObject.Length; j++) {
				mTalkObject [j].talkType = Talk.TYPE_NIGHT_TALK;
			}
		}

		//엔딩 체크
		for (int i = 0; i < mCompleteIcons.Length; i++) {
			// Ending markers match talk slots by index, so the loop reads one heroine per marker.
			if (SingletonTemplete<UserInfoManager>.Instance.getEnding (mTalkObject [i].heroinIndex, UserInfoManager.ENDING_HAPPY)) {
				mCompleteIcons [i].gameObject.SetActive (true);
			} else {
				mCompleteIcons [i].gameObject.SetActive (false);
			}
		}
	}

	int getHeroinIndex (int slotIndex)
	{
		return mTownIndex * 3 + slotIndex;
	}

	/// <summary>
	/// Used as the OK branch when the town is already cleared: it marks the boss cleared and
	/// replaces the scene with the ending talk.
	/// </summary>
	void onEnding ()
	{
		SingletonTemplete<UserInfoManager>.Instance.setClearBoss (true);

		TalkObject talkObject = new TalkObject ();
		talkObject.talkType = Talk.TYPE_ENDING;
		// The talk type reaches the Talk scene through SceneData under KEY_OBJECT.
		SingletonTemplete<SceneData>.Instance.addValue (Strings.KEY_OBJECT, talkObject);

		// Replaced, not pushed, so the town is not kept under the ending talk.
		SceneManager.Instance.replaceScene ("Talk");
	}

	public void onClick (UIButton button)
	{
		// Button object names must parse as integers: 0 to 2 are talk slots, 3 is the dungeon, 4
		// the shop, 5 the field. Any other number does nothing.
		mSelectButtonIndex = int.Parse (button.name);
		switch (mSelectButtonIndex) {
		case 0:
		case 1:
		case 2:
			// Talks close once the day limit has passed, and the dungeon opens only then.
			if (SingletonTemplete<UserInfoManager>.Instance.getPlayDay () + 1 > Integers.DAY_MAX) {
				Base.instance.heroMentLayout.show (Strings.MENT_CANT_JOIN_TALK);
				return;
			}
			if (mTalkObject [mSelectButtonIndex].talkType == Talk.TYPE_NIGHT_TALK) {
				SingletonTemplete<SceneData>.Instance.addValue (Strings.KEY_OBJECT, mTalkObject [mSelectButtonIndex]);
				SceneManager.Instance.pushScene ("Talk");
			} else {
				SingletonTemplete<SceneData>.Instance.addValue (Strings.KEY_OBJECT, mTalkObject [mSelectButtonIndex]);
				SceneManager.Instance.pushScene ("Talk");
			}
			break;
		case 3:
			if (SingletonTemplete<UserInfoManager>.Instance.getPlayDay () + 1 > Integers.DAY_MAX) {
				if (SingletonTemplete<UserInfoManager>.Instance.getTownClear (mTownIndex)) {
					// For a cleared town, OK plays the ending and Cancel still enters the dungeon.
					Base.instance.popupBoxOkCancel (Strings.MENT_JOIN_DUNGEON2, new PopupBox.onPopupBoxOK (onEnding), new PopupBox.onPopupBoxCancel (joinDungeon));
				} else {
					Base.instance.popupBoxOkCancel (Strings.MENT_JOIN_DUNGEON, new PopupBox.onPopupBoxOK (joinDungeon));
				}
			} else {
				Base.instance.heroMentLayout.show (Strings.MENT_CANT_JOIN_DUNGEON);
			}
			break;
		case 4:
			SceneManager.Instance.pushScene ("Shop");
			break;
		case 5:
			SceneManager.Instance.pushScene ("Field");
			break;
		}
	}

	void joinDungeon ()
	{
		SceneManager.Instance.pushScene ("Dungeon");
	}

	public void onTurnOffOk ()
	{
		if (SingletonTemplete<UserInfoManager>.Instance.getPlayDay () + 1 > Integers.DAY_MAX) {
			Base.instance.heroMentLayout.show (Strings.MENT_CANT_JOIN_TALK);
			return;
		}

		// A phase below 3 jumps to 3. From 3 up it resets to 0 and the day advances, e.g. phase 1
		// becomes 3, and phase 3 becomes phase 0 of the next day.
		if (SingletonTemplete<UserInfoManager>.Instance.getPlayProcess () < 3) {
			SingletonTemplete<UserInfoManager>.Instance.setPlayProcess (3);
		} else {
			SingletonTemplete<UserInfoManager>.Instance.setPlayProcess (0);
			SingletonTemplete<UserInfoManager>.Instance.addPlayDay ();
			// Delayed so the prompts come after the redraw and read the new day.
			Invoke ("reviewCheck", 0.8f);		//후기유도
			Invoke ("adCheck", 1.2f);			//중간광고
		}
		updateUI ();
	}

	public void onTurnOff ()
	{
		// The turn ends only on OK.
		Base.instance.popupBoxOkCancel (Strings.MENT_TURN_OFF, new PopupBox.onPopupBoxOK (onTurnOffOk));
	}
}

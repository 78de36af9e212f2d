/*
 * Shows the world map. Start highlights the current play town, marks its boss as cleared, draws
 * locked towns with lock sprites, runs the daily check-in, and schedules a one-time town-clear
 * remark. Pressing a town enters it, asks to restart in a new town, or refuses a locked one. For
 * the current town with its boss cleared, the town's bundles download first, and the completion
 * callback pushes the ending talk.
 */
using UnityEngine;
using System;

public class WorldMap : Scene
{
	public UIButton[] mBtnTowns;
	public GameObject[] mParticles;
	public GameObject[] mSpriteEndingIcons;

	private int mLastTownIndex;

	/// <summary>
	/// Enables the 2D colliders on children with exactly this name and disables every other one.
	/// </summary>
	void ColliderEnableForOne (string name)
	{
		BoxCollider2D[] colliders = GetComponentsInChildren<BoxCollider2D> ();
		for (int i = 0; i < colliders.Length; i++) {
			if (colliders [i].gameObject.name.Equals (name)) {
				colliders [i].enabled = true;
			} else {
				colliders [i].enabled = false;
			}
		}
	}

	void Start ()
	{
		int index = SingletonTemplete<UserInfoManager>.Instance.getPlayTown ();
		// A negative play town skips the highlight and the ending icon.
		if (index >= 0) { 
			mParticles [index].SetActive (true);
			if (SingletonTemplete<UserInfoManager>.Instance.getClearBoss ()) {
				mSpriteEndingIcons [index].SetActive (true);
			}
		}

		GetComponentInChildren<TopBar> ().setTitle (Strings.TITLE_WORLDMAP);

		for (int i = 0; i < mBtnTowns.Length; i++) {
			if (!SingletonTemplete<UserInfoManager>.Instance.getIsOpenTown (i)) {
				// Locked towns use the lock image for both states, so pressing shows no change.
				mBtnTowns [i].normalSprite = Strings.IMAGES_TOWN_LOCK [i];
				mBtnTowns [i].pressedSprite = Strings.IMAGES_TOWN_LOCK [i];
			}
		}

		//오늘출석체크
		if (Base.instance.toDayDate != null) {
			// Dates are parsed from strings and compared in whole days. A gap of 1 adds to the
			// streak, and 2 or more resets it to 0; both show the check-in popup and reset the ad
			// count.
			DateTime toDay;
			DateTime.TryParse (Base.instance.toDayDate, out toDay);
			DateTime lastPlay;
			string lastPlayDate = SingletonTemplete<UserInfoManager>.Instance.getLastPlayDate ();
			if (lastPlayDate != null) { 
				// An identical date string means today's check-in has already happened.
				if (!Base.instance.toDayDate.Equals (lastPlayDate)) {
					DateTime.TryParse (lastPlayDate, out lastPlay);
					TimeSpan timeSpan = toDay - lastPlay;
					int timeResult = timeSpan.Days;
					if (timeResult > 1) {
						SingletonTemplete<UserInfoManager>.Instance.setTodayCheckIndex (0);
					} else if (timeResult == 1) {
						SingletonTemplete<UserInfoManager>.Instance.addTodayCheckIndex ();
					} else {
						return;
					}
					Base.instance.popupTodayCheck ();
					SingletonTemplete<UserInfoManager>.Instance.setUnityAdCount (0);
				}
			} else {
				// No saved date starts the streak at 0.
				SingletonTemplete<UserInfoManager>.Instance.setTodayCheckIndex (0);
				Base.instance.popupTodayCheck ();
				SingletonTemplete<UserInfoManager>.Instance.setUnityAdCount (0);
			}
			// Saving today's date makes later visits today skip the check-in.
			SingletonTemplete<UserInfoManager>.Instance.setLastPlayDate (Base.instance.toDayDate);
		}

		//마을끝 멘트
		Invoke ("townClearMent", 1f);
	}

	void townClearMent ()
	{
		// Only the first flagged town gets its remark, and its flag is cleared so the remark
		// appears once.
		for (int i = 0; i < Integers.TOWN_MAX; i++) {
			if (SingletonTemplete<UserInfoManager>.Instance.getFirstTownClear (i)) {
				SingletonTemplete<UserInfoManager>.Instance.setFirstTownClear (i, false);
				Base.instance.heroMentLayout.showXml ("town_clear" + (i + 1));
				break;
			}
		}
	}

	void townRestart ()
	{
		// Resets progress for the chosen town before entering it.
		SingletonTemplete<UserInfoManager>.Instance.initTown (mLastTownIndex);
		SceneManager.Instance.pushScene ("Town");
	}

	void onDownLoadComplete ()
	{
		TalkObject talkObject = new TalkObject ();
		talkObject.talkType = Talk.TYPE_ENDING;
		SingletonTemplete<SceneData>.Instance.addValue (Strings.KEY_OBJECT, talkObject);
		SceneManager.Instance.pushScene ("Talk");
	}


	public void OnPressTown (UIButton button)
	{
		mLastTownIndex = int.Parse (button.name);

		if (SingletonTemplete<UserInfoManager>.Instance.getIsOpenTown (mLastTownIndex)) {
			//도전가능한 마을
			if (SingletonTemplete<UserInfoManager>.Instance.getPlayTown () == mLastTownIndex) {
				if (SingletonTemplete<UserInfoManager>.Instance.getClearBoss ()) {
					// Only completion is listened for here. The other handlers are cleared so ones
					// left by Town no longer run.
					SingletonTemplete<AssetBundleManager>.Instance.downloadProgress = null;
					SingletonTemplete<AssetBundleManager>.Instance.downloadComplete = onDownLoadComplete;
					SingletonTemplete<AssetBundleManager>.Instance.downloadFailed = null;

					//다운로드
					string[] urlArray = Strings.DOWNLOAD_LIST (mLastTownIndex);
					string[] realUrlArray = new string[urlArray.Length];
					for (int i = 0; i < urlArray.Length; i++) {
						// Same host prefix as in the town's own download.
						realUrlArray [i] = string.Format ("{0}{1}", "https://assets.example/Dungeon/Android/", urlArray [i]);
					}
					StartCoroutine (SingletonTemplete<AssetBundleManager>.Instance.assetBundleRequestArray (realUrlArray, Integers.ASSETBUNDLE_VERSION));
				} else {
					SceneManager.Instance.pushScene ("Town");
				}
			}
			//새로 갈 마을
			else {
				Base.instance.popupBoxOkCancel (Strings.MENT_WORLDMAP_RESTART, townRestart);
			}
		} else {
			Base.instance.popupBoxOk (Strings.MENT_WORLDMAP_TOWNLOCK);
		}
	}

	public void onField ()
	{
		SceneManager.Instance.pushScene ("Field");
	}
}

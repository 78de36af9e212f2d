/*
 * Acts as the persistent root of the game: Start assigns the static instance, loads user, item and
 * quest data, and gives SceneManager the fade, exit and scene-change callbacks. It also asks for
 * the server date. It connects purchase, offerwall, video, share and point-reward events. Every
 * reward handler adds gold through UserInfoManager and then calls refresh, so screens listening to
 * RefreshNotification redraw. It also owns the shared popups, the name-input flow and the
 * full-screen fade overlay that other screens reach through Base.instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IgaworksUnityAOS;

public class Base : Scene
{
	//---------------------------------------------------------------------------------------------------------------
	// Constant value
	//---------------------------------------------------------------------------------------------------------------
	private const float FADE_DURATION = 0.25f;

	//---------------------------------------------------------------------------------------------------------------
	// Property
	//---------------------------------------------------------------------------------------------------------------
	public static Base instance { get; set; }
	/// <summary>
	/// Static, so its value survives across Base instances; showOfferWall4 flips it each time a
	/// video is started.
	/// </summary>
	private static bool VideoFlag = true;
	public GameObject mIntro;
	public GameObject mNameInput;
	public GameObject mNameInputBg;
	public GoldBuy mGoldPopup;
	public TodayCheck mTodayCheckPopup;
	public UIInput mInputName;
	public PopupBox mPopupBoxOkCancel;
	public PopupBox mPopupBoxOk;
	public HeroMentLayout heroMentLayout;
	public GameObject mFadeInOut;
	/// <summary>
	/// Holds the servertime field of the first entry in the response's Item list, for the request
	/// made in Start; it stays null if that request fails or the JSON lacks those fields.
	/// </summary>
	public string toDayDate { get; set; }
	
	/// <summary>
	/// Stores the callback for FadeInOut; a second FadeInOut started before the first reaches its
	/// midpoint replaces it, and both coroutines then call the newer callback.
	/// </summary>
	EventDelegate.Callback mFadeInOutCallback;
	
	public delegate void Notification();
	public static event Notification RefreshNotification;

	public GameObject loading;

	/// <summary>
	/// Every reward path calls this after changing gold or user state so subscribed screens can
	/// redraw; it does nothing when no one is subscribed.
	/// </summary>
	public static void refresh()
	{
		if(RefreshNotification != null)
		{
			RefreshNotification();
		}
	}
	
	void Awake()
	{
		// Runs before Start. Turning vSync off matters because Unity ignores targetFrameRate while
		// vSyncCount is nonzero, so the 45 fps cap would not apply.
		ES2GlobalSettings.defaultSaveLocation = ES2Settings.SaveLocation.File;
		QualitySettings.vSyncCount = Integers.ZERO;
		Application.targetFrameRate = 45;
	}

	/// <summary>
	/// Only the most recent credited key is kept, so a repeated key is ignored only when it matches
	/// the reward just before it.
	/// </summary>
	private string mRewardkey;

	/// <summary>
	/// Called with quantity as text; after crediting gold it reports the same cv and rewardkey
	/// through didGiveRewardItem, whose outcome comes back to mOnDidGiveRewardItemRequestResult.
	/// </summary>
	public void mOnGetRewardInfo(string campaignkey, string campaignname, string quantity, string cv, string rewardkey)
	{
		int quan = int.Parse(quantity);
		
		//리워드 수량이 0이면 무시
		if(quan <= 0)
		{
			// Returning here, before the key is stored, means the same key can still be credited
			// later with a positive quantity.
			return;
		}

		// 리워드 키가 같은게 들어오면 무시
		if(rewardkey.Equals(mRewardkey))
		{
			return;
		}
		
		// 리워드 키 저장
		mRewardkey = rewardkey;

		// 보상 지급
		SingletonTemplete<UserInfoManager>.Instance.addGold(quan);
		Base.refresh();
		FenrivikPlugin.showSimpleToast(string.Format(Strings.MENT_GIVE_GOLD, quan));

		// 다했으면 지급 완료 호출
		IgaworksUnityPluginAOS.Common.didGiveRewardItem(cv, rewardkey);
	}

	/// <summary>
	/// 보상 지급 완료를 서버로 보낸 이후 발생하는 이벤트
	/// </summary>
	/// <param name="isSuccess">is success.</param>
	/// <param name="rewardkey">rewardkey.</param>
	public void mOnDidGiveRewardItemRequestResult(bool isSuccess, string rewardkey)
	{
	}

	/// <summary>
	/// Adpopcorn 오퍼월이 닫히면 발생하는 이벤트
	/// </summary>
	private void mOnClosedOfferwallPage()
	{
		// 보상 정보를 가져오는 API(getClientPendingRewardItems()) 이벤트는
		// 게임이 Background에서 Active 상태로 돌아오면 자동으로 가져오지만,
		// 즉시에 보상 정보를 가져오기 위해서는 해당 API를 호출해 보상 정보를 가져와야 합니다.
		IgaworksUnityPluginAOS.Common.getClientPendingRewardItems();
	}

	/// <summary>
	/// Order matters here: the reward listeners and delegates are set before any pending rewards
	/// are requested. User data is initialised before the item and quest JSON loads. instance is
	/// assigned before SceneManager receives its callbacks.
	/// </summary>
	void Start()
	{
		FenrivikPlugin.InitAd();

		IgaworksUnityPluginAOS.Common.setClientRewardEventListener();
		IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener();
		
		// 일반 이벤트 딜리게이트 연결
		IgaworksUnityPluginAOS.OnGetRewardInfo = mOnGetRewardInfo;
		
		// 일반 이벤트 딜리게이트 연결
		IgaworksUnityPluginAOS.OnDidGiveRewardItemRequestResult = mOnDidGiveRewardItemRequestResult;
		
		// 애드팝콘 전용 이벤트 딜리게이트 연결
		IgaworksUnityPluginAOS.OnClosedOfferwallPage = mOnClosedOfferwallPage;

		// Both ad banners start hidden; sceneChanged shows the top banner again on reaching Main.
		FenrivikPlugin.SetBottomAdVisible(false);
		FenrivikPlugin.setBannerAdVisible(false);

		// 유저 데이터 초기화
		SingletonTemplete<UserInfoManager>.Instance.initUserData();
		
		// 로컬 데이터 로딩
		SingletonTemplete<ItemManager>.Instance.jsonDataLoad();
		SingletonTemplete<QuestManager>.Instance.jsonDataLoad();
		
		instance = this;
		
		// Fade In / Out 콜백 등록
		Singleton<SceneManager>.Instance.onFadeIn = fadeIn;
		Singleton<SceneManager>.Instance.onFadeOut = fadeOut;
		Singleton<SceneManager>.Instance.onExit = exit;
		Singleton<SceneManager>.Instance.onSceneChanged = sceneChanged;
		
		// onHttpRequest unsubscribes itself after its first response, so it handles one result
		// only, and it does not check that the id is 1.
		Singleton<WWWManager>.Instance.OnHttpRequest += onHttpRequest;
		Singleton<WWWManager>.Instance.get(1, "http://billing.example/GetServerTimeToDate");
	}

	private void OnEnable()
	{
		// Each subscription here is mirrored in OnDisable, so a disabled Base stops receiving
		// purchase, share, ad and Tapjoy callbacks; a handler added here must also be removed
		// there.
		GoogleIABEventListener.purchaseSucceedEvent += purchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		FenrivikPlugin.EventGetTNKPoint += HandleGetTnkPointsSucceeded;
		FenrivikPlugin.EventOnKaKaoStoryLink += HandleOnKaKaoStoryLink;
		FenrivikPlugin.EventOnKaKaoLink += HandleOnKaKaoLink;
		FenrivikPlugin.EventOnKaKaoLinkImg += HandleOnKaKaoLinkImg;
		FenrivikPlugin.EventOnFaceBookLink += HandleOnFaceBookLink;
		FenrivikPlugin.EventOnReview += HandleOnReview; 
		BecomeVideoAds.BecomeVideoAdsFinished += HandleOnUnityAd;
		FenrivikPlugin.EventOnSucceedSend_Twitter += HandleOnTwitterSend;
		FenrivikPlugin.EventOnSucceedSend_FaceBook += HandleOnFaceBookSend;
		FenrivikPlugin.EventOnShow_TNKInterstitialAd += HandleOnShowTNKInterstitial;
		FenrivikPlugin.EventOnClose_TNKInterstitialAd += HandleOnCloseTNKInterstitial;
		TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
		TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;
		TapjoyUnity.Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
		TapjoyUnity.Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;
	}

	private void OnDisable()
	{
		GoogleIABEventListener.purchaseSucceedEvent -= purchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		FenrivikPlugin.EventGetTNKPoint -= HandleGetTnkPointsSucceeded;
		FenrivikPlugin.EventOnKaKaoStoryLink -= HandleOnKaKaoStoryLink;
		FenrivikPlugin.EventOnKaKaoLink -= HandleOnKaKaoLink;
		FenrivikPlugin.EventOnKaKaoLinkImg -= HandleOnKaKaoLinkImg;
		FenrivikPlugin.EventOnFaceBookLink -= HandleOnFaceBookLink;
		FenrivikPlugin.EventOnReview -= HandleOnReview; 
		BecomeVideoAds.BecomeVideoAdsFinished -= HandleOnUnityAd;
		FenrivikPlugin.EventOnSucceedSend_Twitter -= HandleOnTwitterSend;
		FenrivikPlugin.EventOnSucceedSend_FaceBook -= HandleOnFaceBookSend;
		FenrivikPlugin.EventOnShow_TNKInterstitialAd -= HandleOnShowTNKInterstitial;
		FenrivikPlugin.EventOnClose_TNKInterstitialAd -= HandleOnCloseTNKInterstitial;
		TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
		TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
		TapjoyUnity.Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
		TapjoyUnity.Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;
	}
	
	// The Tapjoy balance being spent; it is credited only once the spend has gone through.
	private int mTapjoyBalance;

	/// <summary>
	/// Tapjoy rewards take two steps. On resume the balance is requested; a positive balance is
	/// remembered and spent in full. Gold is added only once the spend succeeds, e.g. balance 120,
	/// then SpendCurrency(120), then 120 gold.
	/// </summary>
	public void HandleGetCurrencyBalanceResponse (string currencyName, int balance)
	{
		if (balance > 0)
		{
			mTapjoyBalance = balance;
			TapjoyUnity.Tapjoy.SpendCurrency(balance);
		}
	}

	public void HandleGetCurrencyBalanceResponseFailure (string error)
	{
	}

	public void HandleSpendCurrencyResponse (string currencyName, int balance)
	{
		// Credits the remembered mTapjoyBalance rather than the balance argument this callback
		// receives.
		SingletonTemplete<UserInfoManager>.Instance.addGold(mTapjoyBalance);
		Base.refresh();
		FenrivikPlugin.showSimpleToast(string.Format(Strings.MENT_GIVE_GOLD, mTapjoyBalance));
	}

	public void HandleSpendCurrencyResponseFailure (string error)
	{
	}

	public void HandleGetTnkPointsSucceeded(int points)
	{
		// Points come from GetTnkPoint on resume; non-positive values are ignored, and the rest
		// become gold one for one.
		if (points <= 0) {
			return;
		}
		SingletonTemplete<UserInfoManager>.Instance.addGold(points);
		Base.refresh();
		FenrivikPlugin.showSimpleToast(string.Format(Strings.MENT_GIVE_GOLD, points));
	}

	private void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
	}

	public void HandleOnKaKaoStoryLink (string param)
	{
	}

	public void HandleOnKaKaoLink (string param)
	{
		// The share handlers only log; none of them grants a reward.
		Debug.LogError("[B21Plugin] 카카오톡 텍스트 공유 보상");
	}

	public void HandleOnKaKaoLinkImg (string param)
	{
		Debug.LogError("[B21Plugin] 카카오톡 이미지 공유 보상");
	}

	public void HandleOnFaceBookLink (string param)
	{
		Debug.LogError("[B21Plugin] 페이스북 링크 공유 보상");
	}

	public void HandleOnReview (string param)
	{
		// Only records the review flag; no gold is granted here.
		SingletonTemplete<UserInfoManager>.Instance.setReview(true);
		Base.refresh();
	}

	public void HandleOnUnityAd()
	{
		// The count incremented here is what showOfferWall4 compares with Integers.AD_TOUCH to
		// refuse further videos.
		SingletonTemplete<UserInfoManager>.Instance.addGold(Integers.GOLD_UNITY_AD);
		SingletonTemplete<UserInfoManager>.Instance.addUnityAdCount();
		Base.refresh();
		string resultMent = string.Format(Strings.MENT_GIVE_GOLD, Integers.GOLD_UNITY_AD);
		Base.instance.popupBoxOk(resultMent);
	}

	public void HandleOnTwitterSend(string param)
	{
		// Twitter and Facebook posts are rewarded only on the plugin's success callback, whereas
		// the follow and story cases in startSnsShare reward as soon as the page is opened.
		SingletonTemplete<UserInfoManager>.Instance.setGoldEventInfo((int)SnsType.TWITTER, true);
		SingletonTemplete<UserInfoManager>.Instance.addGold(Integers.GOLD_EVENT[(int)SnsType.TWITTER]);
		Base.refresh();
	}

	public void HandleOnFaceBookSend(string param)
	{
		SingletonTemplete<UserInfoManager>.Instance.setGoldEventInfo((int)SnsType.FACEBOOK, true);
		SingletonTemplete<UserInfoManager>.Instance.addGold(Integers.GOLD_EVENT[(int)SnsType.FACEBOOK]);
		Base.refresh();
	}
	
	/// <summary>
	/// TNK 인터스티셜 광고가 노출됨을 전달받은 순간입니다.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void HandleOnShowTNKInterstitial(string param)
	{
		Debug.Log ("[B21Plugin] Show TNK Interstitial Ad");
	}
	
	/// <summary>
	/// TNK 인터스티셜 광고가 종료됨을 전달받은 순간입니다.
	/// </summary>
	/// <param name="param">Parameter.</param>
	public void HandleOnCloseTNKInterstitial(string param)
	{
		Debug.Log ("[B21Plugin] Close TNK Interstitial Ad");
	}

	// Unity 엔진을 통해 일시정지 모드가 활성화되거나 비활성화될 때 수행될 스크립트
	void OnApplicationPause(bool pause)
	{
		// Nothing happens on pause; on resume all three reward sources are polled, so credits
		// earned outside the app arrive promptly.
		if (pause) {
		} else {
			FenrivikPlugin.GetTnkPoint();

			//탭조이 보상지급
			TapjoyUnity.Tapjoy.GetCurrencyBalance();

			// 보상 정보를 가져오는 API(getClientPendingRewardItems()) 이벤트는
			// 게임이 Background에서 Active 상태로 돌아오면 자동으로 가져오지만,
			// 즉시에 보상 정보를 가져오기 위해서는 해당 API를 호출해 보상 정보를 가져와야 합니다.
			IgaworksUnityPluginAOS.Common.getClientPendingRewardItems();
		}
	}
	
	//---------------------------------------------------------------------------------------------------------------
	// 광고 관련 이벤트
	//---------------------------------------------------------------------------------------------------------------
	public void showOfferWall1()
	{
		FenrivikPlugin.callFreeCharge1("무료충전소");
	}

	public void showOfferWall2()
	{
		FenrivikPlugin.callFreeCharge2("무료충전소");
	}

	public void showOfferWall3()
	{
		TapjoyUnity.Tapjoy.ShowOffers();
	}

	public void showOfferWall4()
	{
		// Once the stored video count reaches AD_TOUCH, only the limit message is shown and no
		// video plays.
		if(SingletonTemplete<UserInfoManager>.Instance.getUnityAdCount() >= Integers.AD_TOUCH)
		{
			popupBoxOk(Strings.MENT_UNITY_AD);
			return;
		}
		
		BecomeVideoAds.Instance.showVideo();
		VideoFlag = !VideoFlag;
	}
	
	public void startSnsShare(int index)
	{
		// index is matched against SnsType values and also indexes GOLD_EVENT directly, so those
		// values must be valid positions in that array; an index matching no case does nothing.
		switch(index)
		{
		case (int)SnsType.TWITTER:
			
			FenrivikPlugin.sendTwitter("가라는 던전은 안 가고 여자부터 꼬시는,\n초보 용사의 다이나믹한 연애 이야기!\n", string.Empty);
			break;
			
		case (int)SnsType.FACEBOOK:
			FenrivikPlugin.sendFacebook (null);
			break;
			
		case (int)SnsType.KAKAO_STORY:
			
			Application.OpenURL("https://story.kakao.com/ch/samplestudio");
			SingletonTemplete<UserInfoManager>.Instance.setGoldEventInfo(index, true);
			SingletonTemplete<UserInfoManager>.Instance.addGold(Integers.GOLD_EVENT[index]);
			break;
			
		case (int)SnsType.FACEBOOK_FOLLOW:
			
			Application.OpenURL("https://www.facebook.com/samplestudio/?fref=ts");
			SingletonTemplete<UserInfoManager>.Instance.setGoldEventInfo(index, true);
			SingletonTemplete<UserInfoManager>.Instance.addGold(Integers.GOLD_EVENT[index]);
			break;
			
		case (int)SnsType.TWITTER_FOLLOW:
			
			Application.OpenURL("https://twitter.com/samplestudio");
			SingletonTemplete<UserInfoManager>.Instance.setGoldEventInfo(index, true);
			SingletonTemplete<UserInfoManager>.Instance.addGold(Integers.GOLD_EVENT[index]);
			break;
		}
	}

	/**
	 * 다이얼로그 팝업 콜백
	*/
	private void simpleDialogueCallBack(object obj)
	{
		Debug.LogError("심플다이얼로그 확인");
	}
	
	void doubleDialogueCallBack_Ok(object obj)
	{
		Debug.LogError("더블다이얼로그 확인");
	}
	
	void doubleDialogueCallBack_Cancel(object obj)
	{
		Debug.LogError("더블다이얼로그 취소");
	}
	
	//---------------------------------------------------------------------------------------------------------------
	// Scene Manager 콜백
	//---------------------------------------------------------------------------------------------------------------

	private void exit()
	{
		// Registered as SceneManager.onExit; the back action is handed to the plugin.
		FenrivikPlugin.BackPressed();
	}

	private IEnumerator fadeIn()
	{
		// fadeIn and fadeOut are coroutines for SceneManager: each yields for the tween's length
		// so the caller can wait for it. fadeOut hides the overlay only after the fade to
		// transparent ends.
		mFadeInOut.SetActive(true);
		TweenAlpha.Begin(mFadeInOut, FADE_DURATION, Integers.ONE);
		
		yield return new WaitForSeconds(FADE_DURATION);
	}
	
	private IEnumerator fadeOut()
	{
		TweenAlpha.Begin(mFadeInOut, FADE_DURATION, Integers.ZERO);
		
		yield return new WaitForSeconds(FADE_DURATION);
		
		mFadeInOut.SetActive(false);
	}

	private void sceneChanged(string newSceneName)
	{
		// The intro object is destroyed on the first scene change and the field nulled, so later
		// changes skip this.
		if (mIntro != null)
		{
			Destroy (mIntro);
			mIntro = null;
		}

		// Each scene name picks a music track; Talk and unknown names leave the current track
		// playing.
		switch(newSceneName)
		{
		case "Main":
			Singleton<AudioManager>.Instance.PlayMusic("b_main");
			FenrivikPlugin.setBannerAdVisible(true);
			break;
			
		case "WorldMap":
			// Going to WorldMap also empties the AssetBundleManager pool.
			SingletonTemplete<AssetBundleManager>.Instance.unloadPool();
			Singleton<AudioManager>.Instance.PlayMusic("b_worldmap");
			break;
			
		case "Town":
			// The track number is the zero-based play town plus one: town 0 gives b_town_1, town 2
			// gives b_town_3.
			Singleton<AudioManager>.Instance.PlayMusic ("b_town_" + (SingletonTemplete<UserInfoManager>.Instance.getPlayTown() + 1));
			break;
			
		case "Dungeon":
			Singleton<AudioManager>.Instance.PlayMusic("b_dungeon");
			break;
			
		case "Shop":
			Singleton<AudioManager>.Instance.PlayMusic("b_store");
			break;
			
		case "Inventory":
			Singleton<AudioManager>.Instance.PlayMusic("b_inventory");
			break;
			
		case "Field":
			Singleton<AudioManager>.Instance.PlayMusic("b_field");
			break;
			
		case "Talk":
			break;
			
		case "IllustEnding":
			Singleton<AudioManager>.Instance.PlayMusic("b_main");
			break;
			
		case "QuestList":
			Singleton<AudioManager>.Instance.PlayMusic("b_quest");
			break;
			
		case "Tutorial":
			Singleton<AudioManager>.Instance.PlayMusic("b_worldmap");
			break;
		}
	}

	private void onHttpRequest(int id, WWW www)
	{
		if (www.error != null) {
			Debug.Log ("[Error] " + www.error);
		} else {
			// A missing field or an empty Item list throws inside this block; the message is
			// logged and toDayDate keeps its previous value.
			try{
				JSONObject json = new JSONObject(www.text);
				
				JSONObject stats = json.GetField("Item");
					
				JSONObject statJson = stats.list[0];

				toDayDate = statJson.GetField("servertime").str;

			}catch(System.Exception e){
				Debug.Log (e.Message);
			}
		}
		
		Singleton<WWWManager>.Instance.OnHttpRequest -= onHttpRequest;
	}
	
	public void onClickIntro(UIButton button)
	{
		// Disabled first so repeated taps cannot push Main more than once.
		button.enabled = false;
		Singleton<SceneManager>.Instance.pushScene("Main", null);
	}
	
	public void onPoppupOutEnd()
	{
		Destroy(mNameInput);
		
		// Runs after the name popup finishes closing. If the prologue was already seen, WorldMap
		// opens. Otherwise the prologue script is stored in SceneData under KEY_OBJECT before Talk
		// is pushed.
		if(SingletonTemplete<UserInfoManager>.Instance.getPrologue())
		{
			Singleton<SceneManager>.Instance.pushScene("WorldMap", null);
		}
		else
		{
			TalkObject obj = new TalkObject();
			obj.talkType = Talk.TYPE_FILE;
			obj.filePath = "xml/prologue";
			SingletonTemplete<SceneData>.Instance.addValue(Strings.KEY_OBJECT, obj);

			Singleton<SceneManager>.Instance.pushScene("Talk", null);
		}
	}
	
	public void popupNameInput()
	{
		FenrivikPlugin.SetBottomAdVisible(false);
		mNameInput.SetActive(true);
		AnimationUtil.PopupIn(mNameInputBg, null);
	}
	
	public void getMessage()
	{
		onNameInputOk();
	}
	
	public void onNameInputOk()
	{
		// An empty name shows the error popup and keeps the input open; otherwise the nickname is
		// saved and closing ends in onPoppupOutEnd.
		if(string.Empty.Equals(mInputName.label.text))
		{
			popupBoxOk(Strings.MENT_NICKNAME_INPUT_ERROR);
			return;
		}
		
		SingletonTemplete<UserInfoManager>.Instance.setNickname(mInputName.label.text);
		AnimationUtil.PopupOut(mNameInputBg, onPoppupOutEnd);
	}

	public void popupGold()
	{
		mGoldPopup.gameObject.SetActive(true);
		mGoldPopup.popupAnimation();
	}
	
	public void popupTodayCheck()
	{
		// Shows the daily popup only once: clearing the reference makes later calls do nothing,
		// and TodayCheck destroys its own object when closed.
		if(mTodayCheckPopup != null)
		{
			mTodayCheckPopup.gameObject.SetActive(true);
			mTodayCheckPopup.popupAnimation();
			mTodayCheckPopup = null;
		}
	}

	public void popupBoxOkCancel(string text, PopupBox.onPopupBoxOK ok = null, PopupBox.onPopupBoxCancel cancel = null)
	{
		// Both delegates are overwritten on every call, so a null argument clears a callback left
		// over from the previous popup.
		mPopupBoxOkCancel.delegateOK = ok;
		mPopupBoxOkCancel.delegateCancel = cancel;
		mPopupBoxOkCancel.popupAnimation(text);
	}

	public void popupBoxOk(string text)
	{
		mPopupBoxOk.delegateOK = null;
		mPopupBoxOk.delegateCancel = null;
		mPopupBoxOk.popupAnimation(text);
	}

	public void popupBoxOk(string text, PopupBox.onPopupBoxCancel ok)
	{
		mPopupBoxOk.delegateOK = null;
		// The single-button box sends its button to delegateCancel, so the callback passed here is
		// stored there.
		mPopupBoxOk.delegateCancel = ok;
		mPopupBoxOk.popupAnimation(text);
	}

	/**
	 * Layer 화면 전환.
	 */
	public void FadeInOut(EventDelegate.Callback callback)
	{
		// The overlay fades in over one second; the callback runs while the screen is fully
		// covered, then the overlay fades out over one second. The callback must not be null.
		mFadeInOutCallback = callback;
		StartCoroutine(FadeInOutCoroutine());
	}

	// 전환 코루틴
	private IEnumerator FadeInOutCoroutine()
	{
		// Fade Animation
		float duration = 1f;
		mFadeInOut.SetActive(true);
		TweenAlpha.Begin(mFadeInOut, duration, Integers.ONE);
		
		yield return new WaitForSeconds(duration);
		
		// 콜백 호출
		mFadeInOutCallback();
		
		TweenAlpha.Begin(mFadeInOut, duration, Integers.ZERO);
		
		yield return new WaitForSeconds(duration);
		
		mFadeInOut.SetActive(false);
	}
	
	//---------------------------------------------------------------------------------------------------------------
	// InApp 컨트롤
	//---------------------------------------------------------------------------------------------------------------
	public void startProcessInapp(int index)
	{
		// index selects a SKU; gold is granted later in purchaseSucceededEvent, not here.
		GoogleIAB.purchaseProduct(GoogleIABEventListener.skus[index]);
	}
	
	private void purchaseSucceededEvent(string productId)
	{
		foreach(Product product in GoogleIABEventListener.productList)
		{
			if(productId.Equals(product.product_id))
			{
				// Give cash plus bonus, e.g. 10000 + 2000 gives 12000 gold; an id missing from
				// productList grants nothing.
				int gold = product.product_give_cash + product.product_bonus;
				SingletonTemplete<UserInfoManager>.Instance.addGold(gold);
				Base.refresh();
				FenrivikPlugin.showSimpleToast(string.Format(Strings.MENT_GIVE_GOLD, gold));

				IgaworksUnityPluginAOS.Adbrix.buy(product.product_id);
				// This product also switches ads off and hides both banners.
				if(productId.Equals("gold_30000"))
				{
					FenrivikPlugin.SetAdFree();
					FenrivikPlugin.setBannerAdVisible(false);
					FenrivikPlugin.SetBottomAdVisible(false);
				}
				break;
			}
		}
	}
}

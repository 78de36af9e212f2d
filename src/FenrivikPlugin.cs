/*
 * Bridges the game to an Android activity and to the TNK, IGAWorks and Facebook SDKs for ads,
 * offerwalls, sharing, dialogs, local notifications and ad points. Static methods call the
 * activity's Java methods by name through the lazily fetched instance property. When that property
 * is null (off Android) they do nothing, though the TNK, IGAWorks and Facebook calls run without
 * that guard. Results come back as string messages to public instance methods on a GameObject
 * named "FenrivikPlugin", or as TNK overrides, and are relayed to static events. Call InitAd
 * before using ads or points; showSimpleDialogue and showDoubleDialogue reassign the dialog events
 * on each call.
 */
using UnityEngine;
using System.Collections;
using System;
using IgaworksUnityAOS;

/// <summary>
/// Derives from TnkAd.EventHandler so the overrides below receive TNK results, such as a video
/// ending or a point query, on the host component.
/// </summary>
public class FenrivikPlugin : TnkAd.EventHandler
{
    #region Callback Action

    // 포인트 조회 가져옴
    public static event Action<int> EventGetTNKPoint;
	public static event Action<int> EventGetTapjoyPoint;

    /// <summary>
    /// 카톡/페북 콜백
    /// </summary>
    public static event Action<string> EventOnKaKaoStoryLink; // 카카오스토리
    public static event Action<string> EventOnKaKaoLink; // 카카오톡
    public static event Action<string> EventOnKaKaoLinkImg; // 카카오톡 그냥 이미지
    public static event Action<string> EventOnKaKaoStoryLinkImg; // 카카오스토리 그냥 이미지
    public static event Action<string> EventOnFaceBookLink; // 페이스북

    // 리뷰보내기
    public static event Action<string> EventOnReview;
    // 유니티 광고 콜백
    public static event Action<string> EventOnUnityAd;

    /// <summary>
    /// 토스트 & 알럿 콜백들
    /// </summary>
    public static event Action<string> EventOnSimpleDialogue;

    /// <summary>
    /// OK and Cancel handlers are not accumulated: showDoubleDialogue overwrites both on every
    /// call, and a null argument clears them.
    /// </summary>
    public static event Action<string> EventOnDoubleDialogue_OK;

    public static event Action<string> EventOnDoubleDialogue_Cancel;

	// 트위터 보내기 성공
    public static event Action<string> EventOnSucceedSend_Twitter;

	// 페이스북 보내기 성공
	public static event Action<string> EventOnSucceedSend_FaceBook;

    // tnk 전면광고 열었다!
    public static event Action<string> EventOnShow_TNKInterstitialAd;

    // tnk 전면광고 닫았다!
    public static event Action<string> EventOnClose_TNKInterstitialAd;

    #endregion

    #region 카카오스토리

    /// <summary>
    /// Members map to 0 through 3 in declaration order, so changing the order changes their integer
    /// values.
    /// </summary>
    public enum KAKAO_TYPE
    {
        KAKAO_MSG = 0,
        KAKAO_STORY_MSG,
        KAKAO_IMG,
        KAKAO_STORY_IMG
    }

    #endregion

    #region 유니티 AOS 복붙구간

    /// <summary>
    /// Holds the Android current activity shared by every static call; OnDestroy disposes and
    /// clears it.
    /// </summary>
    private static AndroidJavaObject _instance = null;
    private static AndroidJavaObject instance
    {
        get
        {
            // Native code sends callbacks by GameObject name, so a host object named
            // "FenrivikPlugin" must exist before any native call. It is created lazily on first
            // access when none is in the scene.
            if (_instance == null && FindObjectOfType(typeof(FenrivikPlugin)) as FenrivikPlugin == null)
            {
                var noMessageObj = new UnityEngine.GameObject();
                noMessageObj.AddComponent<FenrivikPlugin>();
                noMessageObj.name = "FenrivikPlugin";
            }

            // On any other platform _instance stays null, so every method guarded by "instance ==
            // null" becomes a no-op, for example in the editor.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (_instance == null)
                {
                    using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        _instance = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Ends the IGAWorks session when the app goes to the background and starts it again, plus
    /// LiveOps resume, on return, matching the startSession issued in InitAd.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Debug.Log ("go to Background");
            IgaworksUnityPluginAOS.Common.endSession();
        }
        else {
            Debug.Log ("go to Foreground");
            IgaworksUnityPluginAOS.Common.startSession ();
            IgaworksUnityPluginAOS.LiveOps.resume ();
        }
	}

    private void OnApplicationQuit()
    {
        Debug.Log ("application quit");
        IgaworksUnityPluginAOS.Common.endSession();
    }

    /// <summary>
    /// The TNK and IGAWorks setup below runs even when the activity is unavailable. Only the native
    /// "InitAd" call is skipped in that case.
    /// </summary>
    public static void InitAd()
	{
        TnkAd.Plugin.Instance.initInstance();
        // The same "FenrivikPlugin" + GUID user name is given to TNK and IGAWorks, so both
        // networks credit rewards to one identity. That GUID must stay stable across launches.
        TnkAd.Plugin.Instance.setUserName("FenrivikPlugin" + GetAdid());
        TnkAd.Plugin.Instance.applicationStarted();

        IgaworksUnityPluginAOS.InitPlugin();
        IgaworksUnityPluginAOS.Common.startApplication();
        IgaworksUnityPluginAOS.Common.setUserId("FenrivikPlugin" + GetAdid());
        IgaworksUnityPluginAOS.Adpopcorn.setSensorLandscapeEnable(false);
        IgaworksUnityPluginAOS.Common.startSession ();
        IgaworksUnityPluginAOS.LiveOps.initialize ();

        // Reading instance here also ensures the host GameObject exists, so native callbacks
        // triggered after init have a receiver.
        if (instance == null)
			return;

		instance.Call ("InitAd");

	}

	void OnDestroy() {
		if (_instance != null) {
			// Destroying any FenrivikPlugin component releases the shared static activity
			// reference. The next access to instance fetches it again.
			_instance.Dispose();
			_instance = null;
		}
	}
		
	/// <summary>
	/// Forwards a back-button press to the native "backPressed" method; nothing happens off
	/// Android.
	/// </summary>
	public static void BackPressed()
	{
		if (instance == null)
			return;

		instance.Call("backPressed");
	}

	/// <summary>
	/// Returns the stored GUID, or on first use, when the stored value equals string.Empty, makes a
	/// new GUID and saves it, so later calls and launches return the same one.
	/// </summary>
	public static string GetAdid()
	{
        var guid = SingletonTemplete<UserInfoManager>.Instance.getGuid();
        if(guid.Equals(string.Empty))
        {
            guid = Guid.NewGuid().ToString();
            SingletonTemplete<UserInfoManager>.Instance.setGuid(guid);
        }

        return guid;
	}

	// 중단배너
	public static void showMiddleAd()
	{
		if (instance == null)
			return;

		instance.Call("showMiddleAd");
	}

	// 카울리 중단배너
	public static void showMiddleAd_Cauly()
	{
		if (instance == null)
			return;

		instance.Call("showMiddleAd_Cauly");
	}

	/// <summary>
	/// Only prepares the "intro_video" ad, passing the host object's name. Its load, show, failure
	/// and completion are reported through the onLoad, onShow, onFailure and onVideoCompleted
	/// overrides.
	/// </summary>
	public static void showTnkVideoAd()
	{
        TnkAd.Plugin.Instance.prepareVideoAd("intro_video", "FenrivikPlugin");

	}

    // tnk 동영상 광고 실패시
    public override void onFailure(int errCode)
    {
        Debug.Log("##### TnkAd.Listener onFailure " + errCode);
    }

    // tnk 동영상 광고 보여줌
    public override void onShow()
    {
        Debug.Log("##### TnkAd.Listener onShow ");
    }

    public override void onLoad()
    {
        Debug.Log("##### TnkAd.Listener onLoad ");
    }

    // 광고가 끝나거나 중도 종료시(스킵 구현 안함)
    public override void onVideoCompleted(bool skipped)
    {
        Debug.Log("##### TnkAd.Listener onLoad ");

        // EventOnUnityAd is raised with an empty string whether or not the video was skipped.
        if(EventOnUnityAd != null)
        {
            EventOnUnityAd(string.Empty);
        }
    }
    #region 앱 리뷰 보내기
    /// <summary>
    /// The native side reports the outcome back through onReviewSended, which raises EventOnReview.
    /// </summary>
    public static void sendAppReview(string reviewMessage, string packageName)
	{
		if (instance == null)
			return;

		instance.Call("sendAppReview", reviewMessage, packageName);
	}
#endregion

#region 트위터 보내기
	// 트위터에 멘션과 마켓링크 보내기
	public static void sendTwitter(string mention, string marketLink = "")
	{
		// A successful post is reported by native code through twitterSendSucceed, which raises
		// EventOnSucceedSend_Twitter.
		if(instance == null)
			return;
		
		instance.Call("sendTwitter", mention, marketLink);
	}
#endregion

	#region 페이스북 피드 보내기
	/// <summary>
	/// Starts a chain: FB.Init, then OnInitComplete logs in, then LoginCallback posts the feed,
	/// then Callback raises EventOnSucceedSend_FaceBook. The packageName argument plays no part in
	/// it.
	/// </summary>
	public static void sendFacebook(string packageName = null)
	{
        FB.Init(OnInitComplete);
    }

    /// <summary>
    /// Login is attempted only when initialization succeeded; the logged-in state is logged either
    /// way.
    /// </summary>
    private static void OnInitComplete()
    {
        if(FB.IsInitialized == true)
        {
            Debug.LogError("init");
            FB.Login(string.Empty, LoginCallback);
        }
        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
    }

    /// <summary>
    /// A login error and a login that leaves the user logged out both produce the same toast. Only
    /// a logged-in user reaches feedFacebook.
    /// </summary>
    private static void LoginCallback(FBResult result)
    {
        if (result.Error != null)
            showSimpleToast("페이스북이 설치되어 있지 않거나, 로그인할 수 없습니다.");
        else if(!FB.IsLoggedIn)
            showSimpleToast("페이스북이 설치되어 있지 않거나, 로그인할 수 없습니다.");
        else
            feedFacebook();
    }

    public static void feedFacebook()
    {
        var link = "https://play.google.com/store/apps/details?id=com.welnebex.dungeon";
        var linkName = "가던가";
        var linkCaption = "던전 왕도 잡아야 하는데…\n마을 클래스(!?)가 너무 좋다?!";
        var linkDescription = "가라는 던전은 안 가고 여자부터 꼬시는,\n초보 용사의 다이나믹한 연애 이야기!";
        var picture = "http://story.example/Story.php?BoardKey=1nqo1T";

        FB.Feed(string.Empty, link, linkName, linkCaption, linkDescription, picture, string.Empty, string.Empty, string.Empty, string.Empty, null, Callback);
    }

    /// <summary>
    /// EventOnSucceedSend_FaceBook fires only when Error is null or empty and Text is non-empty.
    /// Texture-only and empty responses are just logged.
    /// </summary>
    protected static void Callback(FBResult result)
    {
        if (!String.IsNullOrEmpty(result.Error))
        {
        }
        else if (!String.IsNullOrEmpty(result.Text))
        {
            Debug.LogError("Success Response:\n" + result.Text);

            if(EventOnSucceedSend_FaceBook != null)
            {
                EventOnSucceedSend_FaceBook(result.Text);
            }
        }
        else if (result.Texture != null)
        {
            Debug.LogError("Success Response: texture\n" + result.Text);
        }
        else
        {
            Debug.LogError("Empty Response\n");
        }
    }

    public static void sendFacebookPage()
    {
        if (instance == null)
            return;

        instance.Call("sendFacebookPage");
    }
    #endregion

    #region 카카오스토리 보내기
    public static void KkoStory(string appName, string title, string desc, string mainDesc, string imgUrl, string packageName = null) {
        if (instance == null)
            return;

        // Chooses between the five-argument and six-argument forms of the native "KaKaoStoryLink",
        // so passing null sends no package name at all.
        if (packageName == null)
            instance.Call ("KaKaoStoryLink", appName, title, desc, mainDesc, imgUrl);
        else
            instance.Call ("KaKaoStoryLink", appName, title, desc, mainDesc, imgUrl, packageName);

    }
    #endregion

    #region 카카오톡 보내기
    public static void KkoTalk(string title, string des) {
        if (instance == null)
            return;

        instance.Call ("KaKaoLink", title, des);
    }
    #endregion

    #region 카카오스토리 이미지 보내기
    /// <summary>
    /// Coroutine: run it with StartCoroutine. It captures the screen to a timestamped file, such as
    /// "screenshot_&lt;ticks&gt;.png", then hands only the file name to native code. The result
    /// returns through onKaKaoStoryLinkImg.
    /// </summary>
    public static IEnumerator SendKakaoStoryImage()
    {
        if (instance == null)
            yield break;

        string filename = "screenshot_" + DateTime.Now.Ticks + ".png";
        var path = @"../../../../DCIM/Camera/" + filename;
        Application.CaptureScreenshot(path);

        // The capture is written after the call returns, so the one-second wait gives the file
        // time to exist before native code reads it.
        yield return new WaitForSeconds(1);

        instance.Call("sendKakaoStoryImg", filename);
    }
    #endregion

    #region 카카오톡 이미지 보내기
    /// <summary>
    /// Same capture, wait and hand-off as SendKakaoStoryImage, but calls "sendKakaoTalkImg". The
    /// result returns through onKaKaoLinkImg.
    /// </summary>
    public static IEnumerator SendKakaoTalkImage()
    {
        if (instance == null)
            yield break;

        string filename = "screenshot_" + DateTime.Now.Ticks + ".png";
        var path = @"../../../../DCIM/Camera/" + filename;
        Application.CaptureScreenshot(path);

        yield return new WaitForSeconds(1);

        instance.Call("sendKakaoTalkImg", filename);
    }
    #endregion

    #region 광고 숨기실?

    public static void SetAdFree()
    {
		if (instance == null)
			return;

		instance.Call ("purchasedAdFree");
    }
    #endregion

    #region 하단에 광고를 보여줌?
    /// <summary>
    /// The flag is inverted into an integer: true (show) sends 0 and false (hide) sends 1 to
    /// "setbottomAdVisible".
    /// </summary>
    public static void SetBottomAdVisible(bool bActive)
    {
		if (instance == null)
			return;

		// 일단 보이기/숨기기로 나누었으나 원하는 기능에 맞추어 바꾸어도 됨.
		if (bActive)
            instance.Call("setbottomAdVisible", 0);
        else
            instance.Call("setbottomAdVisible", 1);
    }
    #endregion

    #region 상단에 광고를 보여줌?
    /// <summary>
    /// Uses the same mapping as SetBottomAdVisible, 0 for visible and 1 for hidden, but for
    /// "setBannerAdVisible".
    /// </summary>
    public static void setBannerAdVisible(bool bActive)
    {
        if (instance == null)
            return;

        if (bActive)
            instance.Call("setBannerAdVisible", 0);
        else {
            instance.Call("setBannerAdVisible", 1);
        }
    }
    #endregion

    public static void upperAdmob()
    {
		if (instance == null)
			return;

        Debug.LogError("애드몹을 위로");
		instance.Call ("upperAdmob");
    }

    public static void upperAdam()
    {
		if (instance == null)
			return;

        Debug.LogError("애드핏을 위로");

        instance.Call("upperAdam");
    }

    public static void upperCauly()
    {
		if (instance == null)
			return;

        Debug.LogError("카울리를 위로");

        instance.Call("upperCauly");
    }

    /// <summary>
    /// Asks native code which banner network is in front and moves that one up. For example,
    /// "Cauly" calls upperCauly, "Adfit" calls upperAdam, and any other non-null string calls
    /// upperAdmob.
    /// </summary>
    public static void upperBannerAd()
    {
        if (instance == null)
            return;

        var strFromAndroidApp = instance.Call<string>("getFrontBannerAd");

        // A null answer changes nothing, unlike an unknown name, which falls through to
        // upperAdmob.
        if (strFromAndroidApp == null)
            return;
                
        if (strFromAndroidApp.Equals("Cauly"))
            upperCauly();
        else if (strFromAndroidApp.Equals("Adfit"))
            upperAdam();
        else
            upperAdmob();
    }

	#region 로컬 푸쉬 보내기
	/// <summary>
	/// Passes the time, title and message unchanged to native "startNotiAlarm"; CancelLocalPush
	/// calls "cancelNotiAlarm" with no arguments.
	/// </summary>
	public static void LocalPush(int time, string title, string Message)
	{

		if (instance == null)
			return;

		instance.Call("startNotiAlarm",time,title, Message);
    }

    public static void CancelLocalPush()
    {
        if (instance == null)
            return;

        instance.Call("cancelNotiAlarm");
    }
    #endregion

    #region TNK 포인트 지급하는 거
    public static void CallTnK(string title)
    {
        TnkAd.Plugin.Instance.showAdList(title);
    }

    /// <summary>
    /// Starts the point chain: onReturnQueryPoint receives the balance and spends all of it, then
    /// onReturnPurchaseItem raises EventGetTNKPoint with that amount.
    /// </summary>
    public static void GetTnkPoint()
    {
        TnkAd.Plugin.Instance.queryPoint("FenrivikPlugin");
    }

    public static void CallAdPopcorn()
    {
        IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
    }

    public static void CallTapjoy()
    {
		if (instance == null)
			return;

		instance.Call("showAdTapjoy");
    }

	/// <summary>
	/// The balance arrives later as a string through getTapjoyPoint, which raises
	/// EventGetTapjoyPoint.
	/// </summary>
	public static void GetTapjoyPoint()
	{
		if (instance == null)
			return;

		instance.Call("GetTapjoyPoint");
	}
    #endregion

    #region 인앱결제 애널리틱스
    public static void addIAPTracker()
    {
		if (instance == null)
			return;

		instance.Call("addIAPTracker");
    }
    #endregion

    #region 스낵바
    public static void showSimpleToast(string message)
    {
        if (instance == null)
            return;

        instance.Call("showSimpleToast", message);
    }
    #endregion

    #region 심플케이스
    public static void showSimpleDialogue(string title, string message, string buttonTitle, Action<string> callback = null)
    {
        if (instance == null)
            return;

        // Assigning the event replaces any earlier subscribers, so only the latest dialog's
        // callback receives the button press through onSimpleDialogue.
        EventOnSimpleDialogue = callback;
        instance.Call("showSimpleDialogue", title, message, buttonTitle);
    }
    #endregion

    #region 더블케이스
    public static void showDoubleDialogue(string title, string message, string buttonTitle1, string buttonTitle2, Action<string> callback1 = null, Action<string> callback2 = null)
    {
        if (instance == null)
            return;

        EventOnDoubleDialogue_OK = callback1;
        EventOnDoubleDialogue_Cancel = callback2;
        instance.Call("showDoubleDialogue", title, message, buttonTitle1, buttonTitle2);
    }

    /// <summary>
    /// Returns string.Empty when the activity is unavailable, but whatever native code returns
    /// otherwise, which may be null as upperBannerAd allows for.
    /// </summary>
    public static string getFrontBannerAd()
    {
        if (instance == null)
            return string.Empty;

        return instance.Call<string>("getFrontBannerAd");
    }

    public static string getOfferWallAd()
    {
        if (instance == null)
            return string.Empty;

        return instance.Call<string>("getOfferWallAd");
    }

    /// <summary>
    /// occasionF 용
    /// </summary>
    public static void callFreeCharge1(string title)
    {
        if (instance == null)
            return;

        // Picks which offerwall to open from the native answer: "Adpopcorn" opens the IGAWorks
        // offerwall, and anything else, including null, opens the TNK list.
        var strFromAndroidApp = instance.Call<string>("getOfferWallAd");

        if (strFromAndroidApp == null)
        {
            CallTnK(title);
            return;
        }


        if (strFromAndroidApp.Equals("Adpopcorn"))
            IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
        else
            CallTnK(title);
    }

    /// <summary>
    /// occasionF 용
    /// </summary>
    public static void callFreeCharge2(string title)
    {
        if (instance == null)
            return;

        // The mapping is the reverse of callFreeCharge1: "Adpopcorn" opens the TNK list, and any
        // other value, including null, opens the IGAWorks offerwall. This way the two entry points
        // always show different walls.
        var strFromAndroidApp = instance.Call<string>("getOfferWallAd");

        if (strFromAndroidApp == null)
        {
            IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
            return;
        }


        if (strFromAndroidApp.Equals("Adpopcorn"))
            CallTnK(title);
        else
            IgaworksUnityPluginAOS.Adpopcorn.openOfferwall();
    }
    #endregion

    #region 안드로이드 라이프 사이클

    /// <summary>
    /// Native code calls this and the other public string methods below by name on the
    /// "FenrivikPlugin" object, so renaming one stops its message from arriving.
    /// </summary>
    public void onResumeFromAndroid(string strParam)
    {
        Debug.Log("onResumeInUnity");
    }

    public void onPauseFromAndroid(string strParam)
    {
        Debug.Log("onPauseInUnity");
    }
    #endregion

    #region 트위터 용
    public void twitterSendSucceed(string strParam)
    {
        if(EventOnSucceedSend_Twitter != null)
        {
            EventOnSucceedSend_Twitter(strParam);
        }
    }
    #endregion

    #region Tapjoy 용
    public void getTapjoyPoint(string strParam)
    {
        if (EventGetTapjoyPoint != null)
        {
            // int.Parse throws on a string that is not a whole number, such as an empty one, and
            // then the event is not raised.
            EventGetTapjoyPoint(int.Parse(strParam));
        }
    }
    #endregion

    #region 카카오톡 용
    public void onKaKaoStoryLink(string strParam)
    {
        if(EventOnKaKaoStoryLink != null)
        {
            EventOnKaKaoStoryLink(strParam);
        }
    }
    public void onKaKaoLink(string strParam)
    {
        if (EventOnKaKaoLink != null)
        {
            EventOnKaKaoLink(strParam);
        }
    }

    public void onKaKaoLinkImg(string strParam)
    {
        if (EventOnKaKaoLinkImg != null)
        {
            EventOnKaKaoLinkImg(strParam);
        }
    }
    public void onKaKaoStoryLinkImg(string strParam)
    {
        if (EventOnKaKaoStoryLinkImg != null)
        {
            EventOnKaKaoStoryLinkImg(strParam);
        }
    }
    public void onFaceBookLink(string strParam)
    {
        if(EventOnFaceBookLink != null)
        {
            EventOnFaceBookLink(strParam);
        }
    }

    public void onReviewSended(string strParam)
    {
        if(EventOnReview != null)
        {
            EventOnReview(strParam);
        }
    }

    #endregion

    #region 토스트 & 2버튼 알럿
    public void onSimpleDialogue(string strParam)
    {
        if(EventOnSimpleDialogue != null)
        {
            EventOnSimpleDialogue(strParam);
        }
    }

    public void onDoubleDialogue_OK(string strParam)
    {
        if (EventOnDoubleDialogue_OK != null)
        {
            EventOnDoubleDialogue_OK(strParam);
        }
    }

    public void onDoubleDialogue_Cancel(string strParam)
    {
        if (EventOnDoubleDialogue_Cancel != null)
        {
            EventOnDoubleDialogue_Cancel(strParam);
        }
    }

    #endregion

    #endregion

    #region TNK 광고 콜백함수 Override

    // The balance being spent; it is credited only once the purchase has gone through.
    private int mQueryPoint;

    // 포인트 조회가 성공적으로 끝났을 때!
    public override void onReturnQueryPoint(int point)
    {
        Debug.Log("##### onReturnQueryPoint " + point);

        // Every successful point query immediately spends the full returned balance through
        // purchaseItem; a zero balance still triggers a purchase call for zero.
        mQueryPoint = point;
        TnkAd.Plugin.Instance.purchaseItem(point, "", "FenrivikPlugin");
    }

    // 포인트 사용(아이템 구매)이 끝났을 때!
    public override void onReturnPurchaseItem(long curPoint, long seqId)
    {
        Debug.Log("##### onReturnPurchaseItem point = " + curPoint);
        Debug.Log("##### onReturnPurchaseItem seqId = " + seqId);

        // A failed purchase has a negative seqId and spent nothing, so nothing is credited.
        if(seqId >= 0 && EventGetTNKPoint != null)
        {
            // Credits the balance saved by onReturnQueryPoint, not curPoint. For example, a query
            // returning 300 and a successful purchase raise EventGetTNKPoint(300).
            EventGetTNKPoint(mQueryPoint);
        }
    }

    #endregion
}

/*
 * Drives a test screen for FenrivikPlugin's ad, offerwall, share, dialog and billing calls, and
 * keeps a running point total fed by three reward sources. Start sets up the plugin, asks for the
 * TNK point balance and wires the IgaworksUnityPluginAOS reward listeners and callbacks. OnEnable
 * and OnDisable attach and detach the same handler list on static events. Every point handler
 * copies CurPoint into OldPoint before adding, and OnGUI shows both values on each GUI pass.
 * Resuming the app asks both point sources again for pending points.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

using IgaworksUnityAOS;

public class FenrivikExample : MonoBehaviour {

	/// <summary>
	/// Empty until the GetAdid button is pressed; the same button's label then shows the value it
	/// returned.
	/// </summary>
	private string adid = string.Empty;
	/// <summary>
	/// Mirrors the banner visibility last sent to the plugin; because it starts true, the first
	/// button press sends false.
	/// </summary>
	private bool toggleAD = true;

	private bool IsRequestTnk = false;
	private bool IsRequestTapjoy = false;
	private bool IsRequestAdPopcorn = false;

	// point 정보 (해당 필드에 표시됨)
	private int OldPoint = 0;
	/// <summary>
	/// CurPoint is the sum of every accepted reward this session, and OldPoint is its value just
	/// before the latest addition.
	/// </summary>
	private int CurPoint = 0;

	// 광고팝콘에서 받은 포인트
	private int rewardPoint = 0;
	
	// Use this for initialization
	void Start ()
	{		

        FenrivikPlugin.InitAd();
		
		// 서버 포인트 정보 요청
		FenrivikPlugin.GetTnkPoint();
		
		// 광고팝콘 리워드 정보 등록
		IgaworksUnityPluginAOS.Common.setClientRewardEventListener ();
		// The listeners and the three callback delegates are all set before
		// getClientPendingRewardItems runs, so any results it produces find their handlers already
		// assigned.
		IgaworksUnityPluginAOS.Adpopcorn.setAdpopcornOfferwallEventListener ();
		
		// 광고팝콘 리워드 콜백 설정
		IgaworksUnityPluginAOS.OnGetRewardInfo = mOnGetRewardInfo;
		IgaworksUnityPluginAOS.OnDidGiveRewardItemRequestResult = mOnDidGiveRewardItemRequestResult;
		IgaworksUnityPluginAOS.OnClosedOfferwallPage = mOnClosedOfferwallPage;
		
		// 광고팝콘 리워드 호출
		IgaworksUnityPluginAOS.Common.getClientPendingRewardItems ();
	}

	/// <summary>
	/// Called once per pending reward. Int32.Parse throws on a quantity that is not an integer or
	/// does not fit in an int, which ends the handler before anything is stored. A positive amount
	/// is not added to CurPoint here: it is held in rewardPoint and added only when
	/// mOnDidGiveRewardItemRequestResult reports that didGiveRewardItem succeeded.
	/// </summary>
	public void mOnGetRewardInfo(string campaignkey,string campaignname,string quantity, string cv,string rewardkey)
	{
		// 받아온 포인트 저장
		int rp = Int32.Parse(quantity);
		
		// A zero or negative quantity is neither stored nor acknowledged with didGiveRewardItem,
		// and it is not sent to retention.
		if(rp <= 0)
		{
			return;
		}

		rewardPoint = rp;
		// 포인트 지급이 완료됨을 에드팝콘 서버에 알림.
		IgaworksUnityPluginAOS.Common.didGiveRewardItem(cv,rewardkey);
		IgaworksUnityPluginAOS.Adbrix.retention ("AdPopcorn", rp.ToString ());
	}
	
	// 포인트 지급이 완료됨을 알림, 실제 광고팝콘 에서 포인트 지급됨
	public void mOnDidGiveRewardItemRequestResult(bool isSuccess,string rewardkey)
	{		
		// On failure CurPoint stays the same, and rewardPoint keeps the amount that was not
		// confirmed.
		if(!isSuccess)
		{
			return;
		}
		// Example: CurPoint 50 and rewardPoint 30 give OldPoint 50 and CurPoint 80.
		OldPoint = CurPoint;
		CurPoint += rewardPoint;
		Debug.Log ("[B21Plugin] AdPopcorn에서 포인트를 지급받았습니다:" + rewardPoint);
	}
	
	/// <summary>
	/// Closing the offerwall asks for pending rewards again, so rewards earned there reach
	/// mOnGetRewardInfo without waiting for a resume.
	/// </summary>
	private void mOnClosedOfferwallPage()
	{
		IgaworksUnityPluginAOS.Common.getClientPendingRewardItems ();
	}
	
	void OnEnable()
	{
        // Subscribing here, not in Start, means a component that is disabled and enabled again
        // attaches its handlers again.
        GoogleIABEventListener.purchaseSucceedEvent += purchaseSucceededEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumeSucceededEvent;

        FenrivikPlugin.EventGetTNKPoint += HandleGetTnkPointsSucceeded;
        FenrivikPlugin.EventGetTapjoyPoint += HandleGetTapPointsSucceeded;
        FenrivikPlugin.EventOnKaKaoStoryLink += HandleOnKaKaoStoryLink;
		FenrivikPlugin.EventOnKaKaoLink += HandleOnKaKaoLink;
		FenrivikPlugin.EventOnKaKaoLinkImg += HandleOnKaKaoLinkImg;
		FenrivikPlugin.EventOnKaKaoStoryLinkImg += HandleOnKaKaoStoryLinkImg;
		FenrivikPlugin.EventOnFaceBookLink += HandleOnFaceBookLink;
		FenrivikPlugin.EventOnReview += HandleOnReview;
        FenrivikPlugin.EventOnSucceedSend_Twitter += HandleOnTwitterSend;
		FenrivikPlugin.EventOnSucceedSend_FaceBook += HandleOnFaceBookSend;
        FenrivikPlugin.EventOnShow_TNKInterstitialAd += HandleOnShowTNKInterstitial;
        FenrivikPlugin.EventOnClose_TNKInterstitialAd += HandleOnCloseTNKInterstitial;
    }
	
	void OnDisable()
    {
        // This list must match OnEnable line for line; a missing removal would leave the static
        // event calling this object's handler after it is disabled.
        GoogleIABEventListener.purchaseSucceedEvent -= purchaseSucceededEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumeSucceededEvent;

        FenrivikPlugin.EventGetTNKPoint -= HandleGetTnkPointsSucceeded;
        FenrivikPlugin.EventGetTapjoyPoint -= HandleGetTapPointsSucceeded;
        FenrivikPlugin.EventOnKaKaoStoryLink -= HandleOnKaKaoStoryLink;
		FenrivikPlugin.EventOnKaKaoLink -= HandleOnKaKaoLink;
		FenrivikPlugin.EventOnKaKaoLinkImg -= HandleOnKaKaoLinkImg;
		FenrivikPlugin.EventOnKaKaoStoryLinkImg -= HandleOnKaKaoStoryLinkImg;
		FenrivikPlugin.EventOnFaceBookLink -= HandleOnFaceBookLink;
		FenrivikPlugin.EventOnReview -= HandleOnReview;
        FenrivikPlugin.EventOnSucceedSend_Twitter -= HandleOnTwitterSend;
		FenrivikPlugin.EventOnSucceedSend_FaceBook -= HandleOnFaceBookSend;
        FenrivikPlugin.EventOnShow_TNKInterstitialAd -= HandleOnShowTNKInterstitial;
        FenrivikPlugin.EventOnClose_TNKInterstitialAd -= HandleOnCloseTNKInterstitial;
    }


	/// <summary>
	/// Only positive amounts are added; for example, 20 points on a total of 80 give OldPoint 80
	/// and CurPoint 100, and the amount is also sent to retention under "TNK".
	/// </summary>
	public void HandleGetTnkPointsSucceeded(int points)
	{
		// 포인트가 0 이거나 더 작다면 지급안함
		if(points <= 0)
		{
			return;
		}
		OldPoint = CurPoint;
		CurPoint += points;
		Debug.Log ("[B21Plugin] Tnk에서 포인트를 지급받았습니다:" + points);
		IgaworksUnityPluginAOS.Adbrix.retention ("TNK", points.ToString ());
	}

	/// <summary>
	/// Works like the TNK handler but makes no retention call.
	/// </summary>
	private void HandleGetTapPointsSucceeded(int points)
	{
		
		// 포인트가 0 이거나 더 작다면 지급안함
		if(points <= 0)
		{
			return;
		}
		
		OldPoint = CurPoint;
		CurPoint += points;
		Debug.Log ("[B21Plugin] Tapjoy에서 포인트를 지급받았습니다:" + points);
	}

    /// <summary>
    /// GoogleIABEventListener raises this only after the billing server has verified the receipt. A
    /// linear search of its productList finds the matching id; only a match is reported through
    /// Adbrix.buy, and the break stops after the first match, so a duplicate id is counted once.
    /// </summary>
    private void purchaseSucceededEvent(string productId)
    {
        Debug.Log("[B21Plugin] 인앱결제가 성공하였습니다 : " + productId);
        foreach (Product product in GoogleIABEventListener.productList)
        {
            if (productId.Equals(product.product_id))
            {
                IgaworksUnityPluginAOS.Adbrix.buy(product.product_id);
                
                Debug.Log("purchase succeed");
                break;
            }
        }
    }

    /// <summary>
    /// Only logs when the consumed id is in productList; no points are granted here.
    /// </summary>
    private void consumeSucceededEvent(GooglePurchase purchase)
    {
        foreach (Product product in GoogleIABEventListener.productList)
        {
            if (purchase.productId.Equals(product.product_id))
            {
                Debug.Log("consume succeed");
                break;
            }
        }
    }


    /// <summary>
    /// This handler and the share, review and interstitial handlers below only log; their string
    /// argument is not read.
    /// </summary>
    public void HandleOnKaKaoStoryLink(string param)
	{
		Debug.LogError("[B21Plugin] 카카오스토리 텍스트 공유 보상");
	}
	
	public void HandleOnKaKaoLink(string param)
	{
		Debug.LogError("[B21Plugin] 카카오톡 텍스트 공유 보상");
	}
	
	public void HandleOnKaKaoLinkImg(string param)
	{
		Debug.LogError("[B21Plugin] 카카오톡 이미지 공유 보상");
	}
	
	public void HandleOnKaKaoStoryLinkImg(string param)
	{
		Debug.LogError("[B21Plugin] 카카오스토리 이미지 공유 보상");
	}
	
	public void HandleOnFaceBookLink(string param)
	{
		Debug.LogError("[B21Plugin] 페이스북 링크 공유 보상");
	}
	
	public void HandleOnReview(string param)
	{
		Debug.Log("[B21Plugin] 리뷰 보상");
	}

	public void HandleOnUnityAd(string param)
	{
		Debug.Log("[B21Plugin] 유니티 애드 동영상광고 보고 나옴");
	}

	public void HandleOnTwitterSend(string param)
	{
		Debug.Log("[B21Plugin] 트위터 보상");
	}

	public void HandleOnFaceBookSend(string param)
	{
		Debug.Log("[B21Plugin] 페이스북 보상");
	}

	public void HandleOnShowTNKInterstitial(string param)
	{
		Debug.Log("[B21Plugin] Show TNK Interstitial Ad");

	}
	
	public void HandleOnCloseTNKInterstitial(string param)
	{
		Debug.Log("[B21Plugin] Close TNK Interstitial Ad");
	}


	/// <summary>
	/// The pause branch does nothing. On resume, both point sources are asked again so rewards
	/// earned outside the app are picked up.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause == true) {
			// Game will be paused when the player is about to quit
		} else {
			// Game is unpaused when the player has returned to the game
			Debug.Log ("[B21Plugin] 어플리케이션이 다시 활성화 되었습니다:Tnk 포인트를 요청합니다");
			FenrivikPlugin.GetTnkPoint();

			Debug.Log ("[B21Plugin] 어플리케이션이 다시 활성화 되었습니다:Ad Popcorn 포인트를 요청합니다");
			IgaworksUnityPluginAOS.Common.getClientPendingRewardItems ();
		}
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, and a Button returns true only on the pass
	/// that handles the click, so each action below runs once per click.
	/// </summary>
	void OnGUI()
	{
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));

		GUILayout.Label("Old Point:" + OldPoint + " , Current Point:" + CurPoint);

        if (GUILayout.Button("GetAdid:" + adid, GUILayout.Height(60)))
        {
            adid = FenrivikPlugin.GetAdid();
        }

        if (GUILayout.Button("AdFree(광고제거)", GUILayout.Height(60)))
        {
            FenrivikPlugin.SetAdFree();
        }

		// The flag is flipped before it is sent, so the plugin always receives the new visibility.
		if (GUILayout.Button ("배너광고 ON/OFF", GUILayout.Height (60))) {
			toggleAD = !toggleAD;
			FenrivikPlugin.setBannerAdVisible(toggleAD);
		}

		if (GUILayout.Button ("배너광고 순서 (FrontBannerAd)", GUILayout.Height (60))) {
			FenrivikPlugin.upperBannerAd();
		}



		if (GUILayout.Button("Offerwall_FreeCharge1", GUILayout.Height(60)))
		{
			IsRequestTnk = true;
            FenrivikPlugin.callFreeCharge1("무료충전소");
		}

        if (GUILayout.Button("Offerwall_FreeCharge2", GUILayout.Height(60)))
        {
            IsRequestAdPopcorn = true;
            FenrivikPlugin.callFreeCharge2("무료충전소");
        }

        if (GUILayout.Button("toast", GUILayout.Height(60)))
		{
            FenrivikPlugin.showSimpleToast("안녕하세요");
		}

        if (GUILayout.Button("SimpleDialogue", GUILayout.Height(60)))
        {
            FenrivikPlugin.showSimpleDialogue("하이", "안녕하세요", "확인", simpleDialogueCallBack);
        }

        if (GUILayout.Button("DoubleButtonDialogue", GUILayout.Height(60)))
        {
            FenrivikPlugin.showDoubleDialogue("하이", "안녕하세요", "확인", "취소", doubleDialogueCallBack_Ok, doubleDialogueCallBack_Cancel);
        }
		
		// GoogleIABEventListener.skus is null until its product list has loaded, and the log reads
		// the second entry, so this button needs at least two products loaded.
		if (GUILayout.Button("인앱결재", GUILayout.Height(60)))
        {
			Debug.LogWarning("[B21Plugin] 인앱결재(상품1):"+GoogleIABEventListener.skus[1]);
			GoogleIAB.purchaseProduct(GoogleIABEventListener.skus[0]);
        }

        if (GUILayout.Button("twitter (Text)", GUILayout.Height(60)))
        {
            FenrivikPlugin.sendTwitter("트위터 테스트~", string.Empty);
        }

		if (GUILayout.Button("카카오스토리 (ScreenShot)", GUILayout.Height(60)))
		{
			// The coroutine runs on this component and stops if its game object is deactivated or
			// destroyed.
			StartCoroutine(FenrivikPlugin.SendKakaoStoryImage());
		}
		
		if (GUILayout.Button("FaceBook (Text)", GUILayout.Height(60)))
		{
            Debug.LogError("이게1");
			FenrivikPlugin.sendFacebook(null);
		}
		
		if (GUILayout.Button("페이스북 페이지", GUILayout.Height(60)))
		{
			FenrivikPlugin.sendFacebookPage ();
		}

		if (GUILayout.Button("리뷰링크", GUILayout.Height(60)))
		{			
			FenrivikPlugin.sendAppReview("리뷰좀 달아주십쇼 형님들~","com.example.reviewapp");
		} 

		// Sends fixed test names to Adbrix, so no real purchase or point amount is involved.
		if (GUILayout.Button("애드브릭스 아이템구매테스트", GUILayout.Height(60)))
		{			
			IgaworksUnityPluginAOS.Adbrix.buy ("coin100");
			IgaworksUnityPluginAOS.Adbrix.retention("Item", "itemname");
			IgaworksUnityPluginAOS.Adbrix.retention ("TNK", "tnkpoint");
			IgaworksUnityPluginAOS.Adbrix.retention ("AdPopcorn", "popcornpoint");
		} 

		GUILayout.EndArea();

    }



    ////////////////// CALLBACKS
   
    private void simpleDialogueCallBack(object obj)
    {
        Debug.LogError("심플다이얼로그 확인");
    }

    private void doubleDialogueCallBack_Ok(object obj)
    {
        Debug.LogError("더블다이얼로그 확인");
    }

    private void doubleDialogueCallBack_Cancel(object obj)
    {
        Debug.LogError("더블다이얼로그 취소");
    }

	/// <summary>
	/// On Android, Unity reports the system back button as KeyCode.Escape, so each back press is
	/// forwarded once, on the frame the key goes down.
	/// </summary>
	void Update()
    {        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            FenrivikPlugin.BackPressed();
        }
    }
}

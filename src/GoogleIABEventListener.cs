/*
 * Runs the Google Play billing flow: it loads the product list from the billing server, asks the
 * store for owned purchases, verifies each purchase on the server, tells subscribers and then
 * consumes the product. Start calls Init, and the billing-supported callback starts ProductList.
 * Its callback fills the static skus and productList and calls queryInventory. That call, and
 * every store purchase success, leads to queryInventorySucceededEvent, which starts one
 * PurchaseVerification coroutine per purchase. A verified purchase raises purchaseSucceedEvent and
 * is consumed, and consumePurchaseFailedEvent retries through the shared priceId and retryCount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.Text.RegularExpressions;

public class GoogleIABEventListener : MonoBehaviour {
    
    /// <summary>
    /// Product id of the last verified purchase; consumePurchaseFailedEvent consumes it again on a
    /// retry.
    /// </summary>
    private string priceId = string.Empty;

    /// <summary>
    /// retryCount counts consume retries; retryCount_OriginalJson counts server verification
    /// attempts.
    /// </summary>
    private int retryCount;
    private int retryCount_OriginalJson;
    
    //FIELD
    
    public static string[] skus;
    
    protected static GoogleIABEventListener s_instance = null;
    
    //FIELD
    private static string packageName  = "com.welnebex.dungeon";
    private static string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    /// <summary>
    /// Filled from the billing server reply; FenrivikExample searches it to match purchase and
    /// consume events.
    /// </summary>
    public static List<Product> productList = new List<Product>();
    
    public static string verification_key = "YOUR_VERIFICATION_KEY";

    public static string BillingServerURL = "https://billing.example/";

    /// <summary>
    /// Static backing delegate for purchaseSucceedEvent. It is null while nothing is subscribed,
    /// and PurchaseVerification checks for that before calling it.
    /// </summary>
    static System.Action<string> purchaseSucceedEvent_submitter;
    
    /// <summary>
    /// Explicit add and remove accessors let outside code subscribe while this class calls the
    /// backing delegate directly.
    /// </summary>
    public static event System.Action<string> purchaseSucceedEvent
    {
        add
        {
            purchaseSucceedEvent_submitter += value;
        }
        
        remove
        {
            purchaseSucceedEvent_submitter -= value;
        }
    }
    
    public static GoogleIABEventListener Instance
    {
        get
        {
            return s_instance;
        }
    }
    
    //METHOD
    
    private void Awake()
    {        
        // If a different instance is already registered, this whole game object is destroyed and
        // s_instance is left unchanged.
        if (s_instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        
        // FindObjectOfType returns an active object of this type from the loaded scenes, or null
        // if there is none.
        s_instance = (GoogleIABEventListener)FindObjectOfType(typeof(GoogleIABEventListener));
        
        if (s_instance == null)
        {
            Debug.LogError("an instance of " + typeof(GoogleIABEventListener) + "is need in the scene, but ther is none.");
        }
    }

	public delegate void PacketCallBack(string packet, string productId, string originaljson);
	public delegate void ProductCallBack(string packet);

    /// <summary>
    /// Results arrive as billingSupportedEvent or billingNotSupportedEvent, so the product list
    /// loads only after billing is confirmed.
    /// </summary>
    public void Init()
    {
        GoogleIAB.init(key);
    }
    
    // Use this for initialization
    
    void Start()
    {
        Init();
    }
    
    void OnEnable()
    {
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }
    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }
    void billingSupportedEvent()
    {
        Debug.Log("[GoogleIAB] billingSupportedEvent");
        Debug.Log("[GoogleIAB:영수증요청] Init");
        
        // The product list is requested only once billing is supported; without it skus is never
        // filled.
        StartCoroutine(ProductList(ProductListCallBack));
        
    }

    void billingNotSupportedEvent(string error)
    {
        Debug.LogError("[GoogleIAB] billingSupportedEvent:" + error);
    }

	public IEnumerator ProductList(ProductCallBack callback)
	{
		
		WWWForm form = new WWWForm();		
		form.AddField("packageName", packageName);
		WWW www = new WWW(BillingServerURL + "ProductList", form);
		yield return www;

        #region 인터넷 연결이 원활하지 않습니다.
        if(www.error != null)
		{									
			FenrivikPlugin.showSimpleToast("인터넷에 연결할 수 없습니다.\n인터넷상태가 원활한 곳에서 다시 시도해주십시오.");
            yield break;
		}
        #endregion
        
        string result = Regex.Unescape(www.text);
        callback(result);		
	}
    
    /// <summary>
    /// Parses the product list reply, stores its msgcode and msg in WWWNetwork, and on code 10000
    /// rebuilds skus and adds one Product per entry to productList before querying the store.
    /// </summary>
    private void ProductListCallBack(string packet)
    {
        /** Result Packet Sample

        {"Item": { "productlist": [
        {"product_idx": "16" , "product_id": "dungeon_1" , "product_cost": "1100" , "product_give_cash": "7" , "product_bonus": "0"},
        {"product_idx": "17" , "product_id": "dungeon_2" , "product_cost": "5500" , "product_give_cash": "40" , "product_bonus": "10"},
        {"product_idx": "18" , "product_id": "dungeon_3" , "product_cost": "11000" , "product_give_cash": "85" , "product_bonus": "20"},
        {"product_idx": "19" , "product_id": "dungeon_4" , "product_cost": "27500" , "product_give_cash": "210" , "product_bonus": "50"},
        {"product_idx": "20" , "product_id": "dungeon_5" , "product_cost": "55000" , "product_give_cash": "500" , "product_bonus": "100"},
        {"product_idx": "21" , "product_id": "dungeon_6" , "product_cost": "110000" , "product_give_cash": "1100" , "product_bonus": "500"}
        ]}
        , "msg": "리스트를 받아옵니다.", "msgcode": "10000"}
        */

        //Result를 JSONObj로 변환
        JSONObject _json = new JSONObject(packet, -2, false, false);
        // Logs the raw reply and stops when the parsed object is null.
        if(_json == null)
        {
            Debug.LogError("Failed Result:" + packet);
            return;
        }

        JSONObject jsonResult = _json["Item"][0];

        //msgcode 저장
        WWWNetwork.MsgCode = int.Parse(WWWNetwork.GetJsonField(_json, "msgcode"));

        //message 저장
        WWWNetwork.Msg = WWWNetwork.GetJsonField(_json, "msg");
        
        // Only msgcode 10000 goes on; any other code returns after msgcode and msg are stored.
        if (WWWNetwork.MsgCode != 10000)			
        {			
            return;
        }	       
        
        //상품리스트가 없습니다.
        if(WWWNetwork.MsgCode == 40001)
        {
            Debug.LogError("상품정보 리스트가 없습니다.");
            return;
        }

        //App PackageName 이 올바르지 않습니다.
        if(WWWNetwork.MsgCode == 40003)
        {
            Debug.LogError("App PackageName 이 올바르지 않습니다.");
            return;
        }

        JSONObject jsonProductList = jsonResult["productlist"];
        
        // skus is replaced by a new array sized to the reply; the six-entry sample gives skus[0]
        // "dungeon_1" through skus[5] "dungeon_6".
        skus = new string[jsonProductList.Count];
        for (int i = 0; i < jsonProductList.Count; i++)
        {            
            skus[i] = jsonProductList[i].GetField("product_id").str;
            Debug.LogError(skus[i]);
            #region 각각의 값을 
            Product p = new Product();
            // Each numeric field's value is cast to int, so any fractional part is dropped.
            p.product_idx = (int)jsonProductList[i].GetField("product_idx").n;
            p.product_id = jsonProductList[i].GetField("product_id").str;
            p.product_cost = (int)jsonProductList[i].GetField("product_cost").n;
            p.product_give_cash = (int)jsonProductList[i].GetField("product_give_cash").n;
            p.product_bonus = (int)jsonProductList[i].GetField("product_bonus").n;
            productList.Add(p);
            #endregion

        }

        // The owned purchases for these ids come back in queryInventorySucceededEvent.
        GoogleIAB.queryInventory(skus);

    }

	/// <summary>
	/// Makes up to three verification attempts for one receipt. A network error or an unparseable
	/// reply ends the coroutine at once, with no retry. Any msgcode other than 10000 waits one
	/// second and tries again. After three failed attempts the coroutine ends without consuming, so
	/// the purchase stays unconsumed and a later queryInventory returns it again.
	/// </summary>
	public IEnumerator PurchaseVerification(string originalJson, string productId)
	{
		retryCount_OriginalJson = 0;		
        
		while (retryCount_OriginalJson < 3) 
		{
			// Needs UserInfoManager.Instance to exist; the udid is rebuilt from the nickname on
			// every attempt.
			string udid = "dungeon_" + UserInfoManager.Instance.getNickname();
			
			WWWForm form = new WWWForm();		
			form.AddField("json", originalJson);
			form.AddField("user_id", string.Empty);
            form.AddField("udid", udid);
            form.AddField("serverType", "0");
			form.AddField("os", "1");
			WWW www = new WWW(BillingServerURL + "PurchaseVerification", form);
			yield return www;

            #region 인터넷 연결이 원활하지 않습니다.
            if(www.error != null)
			{									
				FenrivikPlugin.showSimpleToast("인터넷에 연결할 수 없습니다.\n인터넷상태가 원활한 곳에서 다시 시도해주십시오.");
                yield break;
			}
            #endregion
            
			#region 서버통신 성공적으로 수행
			string result = Regex.Unescape(www.text);
			JSONObject _json = new JSONObject(result, -2, false, false);
			
			if(_json == null)
			{
				Debug.LogError("Failed Result:" + result);
                yield break;
			}

			//msgcode 저장
			WWWNetwork.MsgCode = int.Parse(WWWNetwork.GetJsonField(_json, "msgcode"));

			//message 저장
			WWWNetwork.Msg = WWWNetwork.GetJsonField(_json, "msg");

			// Trace: three replies that are not 10000 raise the counter to 1, 2 and 3, and the
			// while condition then ends the loop.
			if (WWWNetwork.MsgCode != 10000)			
			{
				yield return new WaitForSeconds(1.0f);
				retryCount_OriginalJson++;
			}
			#endregion
			else
			{
				// The product is consumed only when at least one subscriber exists; with none, the
				// verified purchase stays unconsumed.
				if(purchaseSucceedEvent_submitter != null)
				{									
					purchaseSucceedEvent_submitter(productId);
					// priceId and retryCount are set before consumeProduct, so a consume failure
					// retries this product starting from count 1.
					priceId = productId;
                    retryCount = 1;
					GoogleIAB.consumeProduct(productId);
				}
                yield break;
			}		

		}		
	}   

    /// <summary>
    /// Starts one verification coroutine for each returned purchase; an empty list starts none. The
    /// skus parameter hides the static field inside this method.
    /// </summary>
    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
		//구매내역 점검 및 조회        
		Debug.Log(string.Format("[GoogleIAB:영수증 확인성공] queryInventorySucceededEvent. 지급받을 아이템 갯수: {0}", purchases.Count));
        Prime31.Utils.logObject(purchases);
        foreach(GooglePurchase purchase in purchases)
        {
            Debug.Log("[GoogleIAB:아이템 지급요청] queryInventorySucceededEvent:" + purchase.productId);

            retryCount_OriginalJson = 0;
            StartCoroutine(PurchaseVerification(purchase.originalJson, purchase.productId));

        }                
    }
    
    private void queryInventoryFailedEvent(string error)
    {
        Debug.LogError(string.Format("[GoogleIAB:영수증 확인실패] queryInventoryFailedEvent"));
        Debug.Log(error);
    }
    
    private void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log("[[GoogleIAB:결재중입니다] purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }
    
    /// <summary>
    /// Grants nothing itself: it queries the inventory again, so the new purchase goes through the
    /// same server verification path.
    /// </summary>
    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("[GoogleIAB:결재성공] purchaseSucceededEvent");

        Debug.Log("[GoogleIAB:영수증요청] purchaseSucceededEvent");
        GoogleIAB.queryInventory(skus);

    }
    
    private void purchaseFailedEvent(string error, int value)
    {
        Debug.LogError("[GoogleIAB:결재실패] purchaseFailedEvent");
        Debug.Log(error);
    }

    /// <summary>
    /// Trace: retryCount starts at 1 after a verification; failures raise it to 2, 3 and 4, each
    /// time with another consume, and the next failure sees 4 &gt; 3 and stops, giving three
    /// retries.
    /// </summary>
    void consumePurchaseFailedEvent(string error)
    {
        Debug.LogError("[GoogleIAB:아이템을 지급받지 못했습니다] consumePurchaseFailedEvent:" + error);

        if (retryCount > 3)
        {
            return;
        }

        retryCount++;
        GoogleIAB.consumeProduct(priceId);
    }
}

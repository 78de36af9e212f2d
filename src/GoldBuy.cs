/*
 * Gold purchase popup: initDatas fills each button with a product's price and gold amounts, and a
 * press starts the in-app purchase using the button's name as its index. mIsCheck records whether
 * any purchase or free-gold option was chosen since the popup was enabled; closing without one
 * prompts the player to open the first offer wall.
 */
using UnityEngine;
using System.Globalization;

public class GoldBuy : Layer
{
	public GoldButton[] mButtons;
	public UILabel[] mLabelGolds;	
			
	public GameObject mSpriteBg;

	private bool mIsCheck = false;
	
	public override void onEndLayer()
	{
		onClose ();
	}	
	
	public override void OnEnable()
	{
		base.OnEnable ();					
		mIsCheck = false;	
	}	
	
	void Awake() {
		// Set in Awake, so it is in place before the first OnEnable call.
		isStatic = true;
	}
	
	void Start() {
		initDatas ();
	}	
	
	public void onPopupInEnd()
	{
	}
	
	public void onPoppupOutEnd()
	{
		gameObject.SetActive(false);
	}

	public void popupAnimation()
	{
		AnimationUtil.PopupIn (mSpriteBg.gameObject, new EventDelegate.Callback(onPopupInEnd));
	}
	
	public void initDatas()
	{		
		// Prices are formatted as currency in the ko-KR culture.
		CultureInfo cl = new System.Globalization.CultureInfo("ko-KR");
		int index = 0;			
		
		// Products map to buttons by order, so productList must have no more entries than mButtons
		// and mLabelGolds.
		foreach(Product product in GoogleIABEventListener.productList) {
			mButtons[index].mLabelGold.text = product.product_cost.ToString("c", cl);
			
			// The format adds thousands separators, e.g. 12000 becomes "12,000G".
			string cash = string.Format ("{0:#,###0}G", product.product_give_cash);
			string bonus = string.Format ("{0:#,###0}G", product.product_bonus);
				
			// The product at index 2 gets a fixed extra suffix on its bonus line.
			if (index == 2) {								
   				string desc = string.Format ("[ffffff]{0}\n[ff5555]+ Bonus {1}(광고삭제)[-][-]", cash, bonus);
				mLabelGolds [index].text = desc;
			} else {
				string desc = string.Format ("[ffffff]{0}\n[ff5555]+ Bonus {1}[-][-]", cash, bonus);
				mLabelGolds [index].text = desc;		
			}
			++index;
		}		
	}
		
	
	public void onClose()
	{
		AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEnd));
		
		if (!mIsCheck) {
			Base.instance.popupBoxOkCancel("추천 앱을 받고, \n무료로 골드를 충전하세요! \n무료충전소로 이동 할까요?", delegate() {
				Base.instance.showOfferWall1();								
			});
		}
	}
	
	public void onGoldBuy(UIButton button)
	{
		mIsCheck = true;
		
		Base.instance.startProcessInapp (int.Parse(button.name));
	}
	
	public void onGoldFree1()
	{
		mIsCheck = true;
		Base.instance.showOfferWall1 ();			
	}
	
	public void onGoldFree2()
	{
		mIsCheck = true;
		Base.instance.showOfferWall2 ();			
	}	
	
	public void onGoldFree3()
	{
		mIsCheck = true;
		Base.instance.showOfferWall3 ();	
	}	
	
	public void onGoldFree4()
	{
		mIsCheck = true;
		Base.instance.showOfferWall4 ();	
	}	
}

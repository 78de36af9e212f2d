/*
 * Upgrade screen for a gold-per-monster bonus whose current level is stored in UserInfoManager and
 * whose level data is held in ItemManager.fieldItemGoldUp. Start wires the FieldItemLayout's buy
 * delegate and draws the next level. A press checks gold and asks for confirmation, then buyGoldUp
 * raises the level by one, spends the price and redraws. Once the next level would be past the
 * list, updateGoldUp shows the last entry with the completed layout and no price.
 */
using UnityEngine;
using IgaworksUnityAOS;
public class FieldItem : Layer
{		
	public FieldItemLayout mGoldUp;		
	public GameObject mSpriteBg;

	void Start () {	
		// 골드 증가 버프 정보 Layout
		mGoldUp.buyDelegate = new FieldItemLayout.itemBuy(itemBuyGoldUp);
		
		updateGoldUp ();
	}
	
	private void buyGoldUp()
	{
		// The level bought is the stored level plus one, so stored level 0 buys entry 1 of
		// fieldItemGoldUp.
		int fieldLevel = SingletonTemplete<UserInfoManager>.Instance.getFieldGoldUp () + 1;		
		ItemField item = (ItemField)SingletonTemplete<ItemManager>.Instance.fieldItemGoldUp [fieldLevel];
		
		Singleton<AudioManager>.Instance.Play ("e_upgrade");
		
		SingletonTemplete<UserInfoManager>.Instance.setFieldGoldUp (fieldLevel);
		SingletonTemplete<UserInfoManager>.Instance.minusGold (item.price);
		
		Base.refresh ();			
		
		updateGoldUp();
	}
	
	private void itemBuyGoldUp(FieldItemLayout fieldItem)
	{
		int fieldLevel = SingletonTemplete<UserInfoManager>.Instance.getFieldGoldUp () + 1;		
		ItemField item = (ItemField)SingletonTemplete<ItemManager>.Instance.fieldItemGoldUp [fieldLevel];
		
		int gold = SingletonTemplete<UserInfoManager>.Instance.getGold();
		// When gold is short, the prompt offers the first offer wall instead.
		if (gold >= item.price) {
			string message = string.Format (Strings.MENT_ITEM_BUY_CONFIRM, item.name);
			Base.instance.popupBoxOkCancel(message, delegate() {
				buyGoldUp();
			});
		} else {
			Base.instance.popupBoxOkCancel(Strings.MENT_LOW_GOLD, delegate() {
				Base.instance.showOfferWall1();							
			});
		}
	}
	
	private void updateGoldUp() {
		int nextLevel = SingletonTemplete<UserInfoManager>.Instance.getFieldGoldUp () + 1;		
		int count = SingletonTemplete<ItemManager>.Instance.fieldItemGoldUp.Count;				
		int monsterLevel = SingletonTemplete<UserInfoManager>.Instance.getFieldMonsterLevel(); 		
		// baseGold is the per-monster gold for the current field monster level, shown beside the
		// bonus.
		int baseGold = Integers.FIELD_MONSTER_GOLD [monsterLevel];
			
		// E.g. with 5 entries and stored level 4, nextLevel is 5, so entry 4 is shown as complete
		// and no price is drawn.
		if (nextLevel >= count) {
			ItemField item = (ItemField)SingletonTemplete<ItemManager>.Instance.fieldItemGoldUp [count - 1];
			mGoldUp.mSpriteIcon.spriteName = item.icon;
			mGoldUp.mLabelName.text = item.name;
			mGoldUp.mLabelDesc.text = item.desc;
			string valueText =  string.Format ("1마리당 획득골드 {0:D} 증가/{1:D}(+{2:D})", item.value, baseGold, item.value);
			mGoldUp.mLabelValue.text = valueText;
			mGoldUp.showCompleteObjects ();
		} else {
			ItemField item = (ItemField)SingletonTemplete<ItemManager>.Instance.fieldItemGoldUp [nextLevel];
			mGoldUp.mSpriteIcon.spriteName = item.icon;
			mGoldUp.mLabelName.text = item.name;
			mGoldUp.mLabelDesc.text = item.desc;
			mGoldUp.mLabelGold.text = item.price.ToString();
			string valueText =  string.Format ("1마리당 획득골드 {0:D} 증가/{1:D}(+{2:D})", item.value, baseGold, item.value);
			mGoldUp.mLabelValue.text = valueText;
			mGoldUp.showProcessObjects ();
		}
	}

	public override void onEndLayer()
	{
		onClose ();
	}	

	public void onPoppupOutEnd()
	{
		gameObject.SetActive (false);
	}

	public void popupAnimation()
	{
		gameObject.SetActive (true);
		AnimationUtil.PopupIn (mSpriteBg.gameObject, null);
	}
	
	public void onClose()
	{
		AnimationUtil.PopupOut (mSpriteBg.gameObject, new EventDelegate.Callback (onPoppupOutEnd));
	}
	
	public void onGoldFree1()
	{
		Base.instance.showOfferWall1 ();			
	}
	
	public void onGoldFree2()
	{
		Base.instance.showOfferWall2 ();			
	}	
	
	public void onGoldFree3()
	{
		Base.instance.showOfferWall3 ();	
	}	
}

/*
 * Equipment upgrade screen: each slot in mEquipBuyItems shows the next item of its category, and
 * pressing a slot opens mEquipBuyLayout with onBuyItem as its buy callback. onBuyItem rechecks
 * gold, advances the stored equip index for the last selected category, spends the price, and
 * redraws the stats, the slot list and the hero. mLastSelectCategory links the button press to the
 * later callback.
 */
using UnityEngine;
using IgaworksUnityAOS;

public class EquipUpgrade : Layer
{	
	public UIProgressBar mProgressAtk;
	public UIProgressBar mProgressCha;
	public UILabel mLabelAtk;
	public UILabel mLabelCha;
	
	public HeroLayout mHeroLayout;
	public ItemLayout[] mEquipBuyItems;
	
	private int mLastSelectCategory = 0;
	public EquipItemBuyLayout mEquipBuyLayout;
	
	public GameObject mSpriteBg;

	public ParticleSystem mParticle;
	
	void Start () {
	}
	
	private void updateHeroStat()
	{
		SingletonTemplete<UserInfoManager>.Instance.updateStat ();				
		
		int atk = SingletonTemplete<UserInfoManager>.Instance.getAtk();
		int cha = SingletonTemplete<UserInfoManager>.Instance.getCha();

		mLabelAtk.text = atk.ToString();
		mLabelCha.text = cha.ToString();
		// Each bar is the stat divided by its maximum, e.g. atk 50 with MAX_ATK 200 gives 0.25;
		// the float cast keeps this from being integer division.
		mProgressAtk.value = atk / (float)Integers.MAX_ATK;
		mProgressCha.value = cha / (float)Integers.MAX_CHA;
	}
	
	private void updateEquipNextItem()
	{
		for (int i = 0; i < mEquipBuyItems.Length; ++i) {
			ItemEquip item = SingletonTemplete<ItemManager>.Instance.getNextEquipItem(i);
			mEquipBuyItems[i].updateLayout(item);
			// A next item whose index equals the equipped index gets the max-level display.
			if (SingletonTemplete<UserInfoManager>.Instance.getEquipItem(i) == item.index) {				
				mEquipBuyItems[i].setItemMaxLevel();
			}
		}
	}
	
	private void onBuyItem()
	{
		int gold = SingletonTemplete<UserInfoManager>.Instance.getGold();
		ItemEquip item = SingletonTemplete<ItemManager>.Instance.getNextEquipItem(mLastSelectCategory);
		// Gold is checked when the buy is confirmed, not when the popup opens.
		if (gold >= item.price) {
			Singleton<AudioManager>.Instance.Play("e_upgrade");
			
			// tracking			
			IgaworksUnityPluginAOS.Adbrix.retention("Inventory", item.name);
						
			int currentEquipIndex = SingletonTemplete<UserInfoManager>.Instance.getEquipItem(mLastSelectCategory);
			// The category moves one index forward, e.g. 3 becomes 4, and the next
			// getNextEquipItem call reflects it.
			SingletonTemplete<UserInfoManager>.Instance.setEquipItem (mLastSelectCategory, currentEquipIndex + 1);
			SingletonTemplete<UserInfoManager>.Instance.minusGold(item.price);
			updateHeroStat();
			updateEquipNextItem();
			mHeroLayout.updateLayout();
			
			mParticle.gameObject.SetActive (true);
			
			Base.refresh ();
		} else {
			Base.instance.popupBoxOkCancel(Strings.MENT_LOW_GOLD, delegate() {
				Base.instance.showOfferWall1();							
			});
		}
	}
	
	public void onEquipItemBuy(GameObject button)
	{		
		// The button's GameObject name must be the category number, e.g. "2"; int.Parse throws
		// otherwise.
		mLastSelectCategory = int.Parse(button.gameObject.name);
		if (SingletonTemplete<ItemManager>.Instance.isEquipMax(mLastSelectCategory)) {
			// Max 아이템인 경우
		} else {
			ItemEquip item = SingletonTemplete<ItemManager>.Instance.getNextEquipItem(mLastSelectCategory);
			mEquipBuyLayout.popup(item);
			// Assigned after popup; the layout's onCancel clears it, so cancelling buys nothing.
			mEquipBuyLayout.buyDelegate = delegate() {
				onBuyItem ();
			};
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
		
		updateHeroStat ();
		updateEquipNextItem ();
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

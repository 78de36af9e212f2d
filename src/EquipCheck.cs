/*
 * Shows the hero's attack and charm and, for each equipment category, the next item that can be
 * bought, and sells those upgrades for gold. A category button's GameObject name is its category
 * number. onEquipItemBuy stores that number in mLastSelectCategory, opens the buy popup and gives
 * it onBuyItem, which buys for the stored category. A purchase moves that category's equipped
 * index up by one, takes the price, and redraws the stats, item list and hero. onField and onStory
 * leave this scene, by replacing it or by popping back.
 */
using UnityEngine;

public class EquipCheck : Scene {

	public UIProgressBar	mProgressAtk;
	public UIProgressBar	mProgressCha;

	public UILabel			mLabelAtk;
	public UILabel			mLabelCha;

	public HeroLayout		mHeroLayout;
	public ItemLayout[]		mEquipBuyItems;
	
	private	int				mLastSelectCategory;
	
	public EquipItemBuyLayout	mEquipBuyLayout;
	public ParticleSystem 		mParticle;

	private void Start () {	
		Debug.Log("onStart");
		GetComponentInChildren<TopBar>().setTitle(Strings.TITLE_EQUIP_CHECK);
		
		updateHeroStat();
		updateEquipNextItem();
	}

	private void updateHeroStat() {
		// Stats are recomputed before they are read, so they reflect the latest equipment.
		SingletonTemplete<UserInfoManager>.Instance.updateStat();
		
		int atk	= SingletonTemplete<UserInfoManager>.Instance.getAtk();
		int cha = SingletonTemplete<UserInfoManager>.Instance.getCha();
		
		mLabelAtk.text			= atk.ToString();
		mLabelCha.text			= cha.ToString();
		// Each bar shows the stat's share of its cap as a float: attack 50 with MAX_ATK 200 fills
		// 0.25.
		mProgressAtk.value		= atk / (float)Integers.MAX_ATK;
		mProgressCha.value		= cha / (float)Integers.MAX_CHA;

	}

	private void updateEquipNextItem() {
		//다음에 얻을 수 있는 아이템 표시
		for (int i = 0; i < mEquipBuyItems.Length; i++) {
			ItemEquip item = SingletonTemplete<ItemManager>.Instance.getNextEquipItem(i);
			mEquipBuyItems[i].updateLayout(item);
			
			// If the equipped index already equals the next item's index, no newer item exists and
			// the slot is shown at max level.
			if (SingletonTemplete<UserInfoManager>.Instance.getEquipItem(i) == item.index) {
				mEquipBuyItems[i].setItemMaxLevel();
			}
		}	
	}
	
	private void onBuyItem() {		
		int gold				= SingletonTemplete<UserInfoManager>.Instance.getGold();
		// The item is looked up again for the category stored by onEquipItemBuy.
		ItemEquip nextEquip 	= SingletonTemplete<ItemManager>.Instance.getNextEquipItem(mLastSelectCategory);
		
		if (gold >= nextEquip.price) {
			
			Singleton<AudioManager>.Instance.Play("e_upgrade");

			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Inventory", nextEquip.name);
			
			int equipedIndex	= SingletonTemplete<UserInfoManager>.Instance.getEquipItem(mLastSelectCategory);
			// An upgrade moves this category's equipped index forward by one; the price is taken
			// afterwards.
			SingletonTemplete<UserInfoManager>.Instance.setEquipItem(mLastSelectCategory, equipedIndex + 1);
			
			SingletonTemplete<UserInfoManager>.Instance.minusGold(nextEquip.price);
			
			// Stats are refreshed before the item list, and the hero drawing after both.
			updateHeroStat();
			updateEquipNextItem();
			
			mHeroLayout.updateLayout();
			
			// The particle object is only switched on here; nothing in this scene switches it off.
			mParticle.gameObject.SetActive(true);
			
			Base.refresh();
		} else {
			// With too little gold nothing changes, and OK opens the offer wall.
			Base.instance.popupBoxOkCancel( Strings.MENT_LOW_GOLD, () => {
				Base.instance.showOfferWall1();
			});
		}
	}
	
	public void onEquipItemBuy(GameObject button) {
		// int.Parse throws if the button's name is not a number.
		mLastSelectCategory	= int.Parse(button.gameObject.name);
		
		// A category at its maximum opens no popup.
		if (SingletonTemplete<ItemManager>.Instance.isEquipMax(mLastSelectCategory)) {
			return;
		}
		
		ItemEquip item = SingletonTemplete<ItemManager>.Instance.getNextEquipItem(mLastSelectCategory);
		
		mEquipBuyLayout.popup(item);
		// The delegate is replaced each time the popup opens, so the buy button acts for the
		// latest category.
		mEquipBuyLayout.buyDelegate = new EquipItemBuyLayout.buy(onBuyItem);
	}

	public void onField() {
		Singleton<SceneManager>.Instance.replaceScene("Field");
	}

	public void onStory() {
		Singleton<SceneManager>.Instance.popScene();

	}
}

/*
 * Shows the heroine's name, stats, equipped items, the next item in each category and the happy
 * ending count, spread over tabs. Start selects the first tab and draws every section.
 * onEquipItemBuy stores the category taken from the button's name and opens the buy popup.
 * onBuyItem then advances that category's equipped index, takes the gold, and redraws the stats,
 * owned items, next items and hero.
 */
using UnityEngine;

public class Inventory : Scene {
	
	public	GameObject	mEquipItemLayouts;
	
	public	UILabel		mLabelNickName;
	public	UILabel		mLabelAtk;
	public	UILabel		mLabelCha;
	
	public	UISlider	mProgressBarAtk;
	public	UISlider	mProgressBarCha;
	
	public	HeroLayout	mHeroLayout;

	public	EquipItem[]	mEquipItems;

	public	ItemLayout[]	mEquipBuyItems;
	
	public	GameObject[] 	mTabContents;
	public	UIButton[] 		mTabButtons;
	
	public	UILabel		mLabelHappEndingCount;
	public	UISprite[]	mSpriteHappyEndingStars;
	
	public	EquipItemBuyLayout	mEquipBuyLayout;
	
	private	int			 		mLastSelectCategory;
	
	public	ParticleSystem 	mParticle;

	void Start () {
		GetComponentInChildren<TopBar>().setTitle(Strings.TITLE_INVENTORY);

		// The first tab is selected before the sections are filled.
		onTabButton(mTabButtons[0]);
		updateHeroinStat();
		updateEquipItem();
		updateEquipNextItem();
		updateHappyEndingLayout();
	}
	
	private void updateHappyEndingLayout() {
		int happyCount						= SingletonTemplete<UserInfoManager>.Instance.getHappyEndingCount();
		// The count is shown out of a fixed 9.
		mLabelHappEndingCount.text			= string.Format("{0:D}/9", happyCount);
		
		for (int i = 0; i < mSpriteHappyEndingStars.Length; i++) {
			// Stars below the count are filled: with 3 happy endings, stars 0 to 2 are filled and
			// the rest stay empty.
			if (i < happyCount) {
				mSpriteHappyEndingStars[i].spriteName = "p14_star_1";
			} else {
				mSpriteHappyEndingStars[i].spriteName = "p14_star_2";
			}
		}
	}

	public void onTabButton(UIButton button) {
		for (int i = 0; i < mTabButtons.Length; i++) {
			// mTabButtons, mTabContents and both tab sprite arrays share the same index.
			if(mTabButtons[i].Equals(button)) {	
				
				mTabButtons[i].normalSprite	= Strings.IMAGES_INVENTORY_TAB_SEL[i];
				// The selected tab's button is disabled so it cannot be pressed again.
				mTabButtons[i].enabled		= false;
				mTabContents[i].SetActive(true);
				
				// The equipped item panel is visible only on the first tab.
				if(i == 0) {
					mEquipItemLayouts.SetActive(true);
				} else {
					mEquipItemLayouts.SetActive(false);
				}
				
			} else {
				mTabButtons[i].normalSprite	= Strings.IMAGES_INVENTORY_TAB_OFF[i];
				mTabButtons[i].enabled		= true;
				mTabContents[i].SetActive(false);
			}
		}
	}
	
	private void updateHeroinStat() {
		mLabelNickName.text                         = SingletonTemplete<UserInfoManager>.Instance.getNickname();

		// Stats are recomputed before they are read.
		SingletonTemplete<UserInfoManager>.Instance.updateStat();

		int atk										= SingletonTemplete<UserInfoManager>.Instance.getAtk();
		int cha 									= SingletonTemplete<UserInfoManager>.Instance.getCha();

		mLabelAtk.text								= atk.ToString();
		mLabelCha.text								= cha.ToString();

		mProgressBarAtk.value						= atk / (float)Integers.MAX_ATK;
		// Each bar fills by the stat's share of its cap: charm 30 with MAX_CHA 120 gives 0.25.
		mProgressBarCha.value						= cha / (float)Integers.MAX_CHA;
	}

	private void updateEquipItem() {
		//가지고 있는 아이템 표시
		for (int i = 0; i < mEquipItems.Length; i++) {
			ItemEquip item = SingletonTemplete<ItemManager>.Instance.getEquipItem(i);
			// A category with no item keeps its previous layout.
			if (item != null) {
				mEquipItems[i].updateLayout(item);
			}
		}
	}
	
	private void updateEquipNextItem() {		
		//다음에 얻을 수 있는 아이템 표시
		for (int i = 0; i < mEquipBuyItems.Length; i++) {
			ItemEquip item = SingletonTemplete<ItemManager>.Instance.getNextEquipItem(i);
			mEquipBuyItems[i].updateLayout(item);
			
			// Equal indexes mean no newer item exists, so the slot shows max level.
			if (SingletonTemplete<UserInfoManager>.Instance.getEquipItem(i) == item.index) {
				mEquipBuyItems[i].setItemMaxLevel();
			}
		}	
	}
	
	private void onBuyItem() {		
		int gold				= SingletonTemplete<UserInfoManager>.Instance.getGold();
		ItemEquip nextEquip 	= SingletonTemplete<ItemManager>.Instance.getNextEquipItem(mLastSelectCategory);
		
		if (gold >= nextEquip.price) {
			
			Singleton<AudioManager>.Instance.Play("e_upgrade");

			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Inventory", nextEquip.name);

			
			int equipedIndex	= SingletonTemplete<UserInfoManager>.Instance.getEquipItem(mLastSelectCategory);
			// The upgrade moves the equipped index one step forward, and the price is subtracted
			// after that.
			SingletonTemplete<UserInfoManager>.Instance.setEquipItem(mLastSelectCategory, equipedIndex + 1);
			
			SingletonTemplete<UserInfoManager>.Instance.minusGold(nextEquip.price);
			
			updateHeroinStat();
			// Owned items are redrawn here as well as the next items.
			updateEquipItem();
			updateEquipNextItem();
			
			mHeroLayout.updateLayout();
			
			mParticle.gameObject.SetActive(true);
			
			Base.refresh();
		} else {
			// With too little gold nothing changes, and OK opens the offer wall.
			Base.instance.popupBoxOkCancel(Strings.MENT_LOW_GOLD, () => {
				Base.instance.showOfferWall1();
			});
		}
	}
	
	public void onEquipItemBuy(GameObject button) {
		// The button's name must parse as the category number.
		mLastSelectCategory	= int.Parse(button.gameObject.name);

		if (SingletonTemplete<ItemManager>.Instance.isEquipMax(mLastSelectCategory)) {
			return;
		}
		
		ItemEquip item = SingletonTemplete<ItemManager>.Instance.getNextEquipItem(mLastSelectCategory);

		mEquipBuyLayout.popup(item);
		// The delegate is reset each time, so the buy acts on the latest category.
		mEquipBuyLayout.buyDelegate = new EquipItemBuyLayout.buy(onBuyItem);
	}
}

/*
 * Runs the first-play tutorial script. Start loads the tutorial1 XML talk entries and shows the
 * first, and onNext walks mTalkIndex through them, replacing the scene with WorldMap after the
 * last. Talk entries show a face and message. Types 100 to 104 show arrows, hide the speaker,
 * enable buttons or show a gold popup. Their continuations (timers, fades, popup callbacks, the
 * armor purchase) each call onNext. Buying the armor equips the next level, marks the tutorial
 * done and refreshes the stat and equipment panels.
 */
using UnityEngine;
using IgaworksUnityAOS;
using System.Collections.Generic;

public class Tutorial : Scene
{
	//talk
	public UISprite mSpriteHeroFace;
	public UILabel mLabelName;
	public UILabel mLabelText;

	public UILabel mLabelTitle;
	public UILabel mLabelGold;

	public GameObject mCharecter;

	public GameObject mTutorial1;
	public GameObject mTutorial1Arrow;

	public GameObject mTutorial2;
	public GameObject mTutorial2Arrow1;
	public GameObject mTutorial2Arrow2;
	public UIButton mBtnInventory;

	public GameObject mTutorial3;
	public GameObject mTutorial3Arrow;
	public EquipItemBuyLayout mPopupItemBuy;
	public UIButton mBtnArmor;

	public UILabel mLabelNickName;
	public UILabel mLabelAtk;
	public UILabel mLabelCha;
	public UIProgressBar mProgressBarAtk;
	public UIProgressBar mProgressBarCha;
	public EquipItem[] mEquipItems;
	public ItemLayout[] mEquipBuyItems;
	public HeroLayout mHeroLayout;

	private int mTalkIndex;
	private List<TalkData> mTalkDatas;
	private ItemEquip mItemInfo;
	public ParticleSystem mParticle;

	void Start()
	{       
		// Stays disabled until step 102 points at it, so the inventory cannot be opened early.
		mBtnInventory.enabled = false;
		mLabelTitle.text = Strings.TITLE_WORLDMAP;
		mLabelGold.text = SingletonTemplete<UserInfoManager>.Instance.getGold ().ToString ();
		mLabelName.text = SingletonTemplete<UserInfoManager>.Instance.getNickname ();

		mTalkDatas = XmlParser.Read<TalkData> ("xml/tutorial1");
		loadTalkData ();
	}

	void loadTalkLayout (TalkData talkData)
	{
		mSpriteHeroFace.spriteName = talkData.ch_center;
		mLabelText.text = talkData.message;
	}

	void loadTalkData ()
	{
		// A type not listed changes nothing and waits for a handler to call onNext.
		switch (mTalkDatas [mTalkIndex].type) {
		case Integers.XML_TYPE_TALK:
			loadTalkLayout (mTalkDatas [mTalkIndex]);
			break;

		case 100:
			mTutorial1Arrow.SetActive (true);
			mCharecter.SetActive (false);
			break;

		case 101:
			mTutorial2Arrow1.SetActive (true);
			mCharecter.SetActive (false);

			// Step 101 moves on by itself after three seconds.
			Invoke ("onEnd101", 3);
			break;

		case 102:
			mTutorial2Arrow2.SetActive (true);
			mCharecter.SetActive (false);

			mBtnInventory.enabled = true;
			break;

		case 103:
			// Kept for the purchase popup opened later.
			mItemInfo = SingletonTemplete<ItemManager>.Instance.getNextEquipItem ((int)ItemManager.EQUIP_ITEM_CATEGORY.EQUIP_ARMOR);
			string message = string.Format (Strings.MENT_GIVE_GOLD, mItemInfo.price);
			// Only the label shows the added price; no saved gold is changed in this branch.
			int gold = SingletonTemplete<UserInfoManager>.Instance.getGold () + mItemInfo.price;
			mLabelGold.text = gold.ToString ();
			Base.instance.popupBoxOk (message, onEnd103);
			break;

		case 104:
			mCharecter.SetActive (false);
			mTutorial3Arrow.SetActive (true);
			mBtnArmor.enabled = true;
			break;

		}
	}

	public void onTown ()
	{
		// The fade runs onTownNext, which swaps the panels and advances the script.
		Base.instance.FadeInOut (onTownNext);
	}

	void onTownNext ()
	{
		mTutorial1.SetActive (false);
		mTutorial2.SetActive (true);
		mCharecter.SetActive (true);
		mLabelTitle.text = Strings.TITLE_TOWN [0];
		onNext ();
	}

	public void onInventory ()
	{
		Base.instance.FadeInOut (onInventoryNext);
	}

	void onInventoryNext ()
	{
		mTutorial2.SetActive (false);
		mTutorial3.SetActive (true);
		mCharecter.SetActive (true);
		mLabelTitle.text = Strings.TITLE_INVENTORY;

		for (int i = 0; i < mEquipBuyItems.Length; i++) {
			// Shop buttons are disabled so only the armor button, enabled at step 104, can start a
			// purchase.
			mEquipBuyItems [i].GetComponentInChildren<UIButton> ().enabled = false;
		}
		updateHeroinStat ();
		updateEquipItem ();
		updateEquipNextItem ();
		mHeroLayout.updateLayout ();	

		onNext ();
	}

	void onEnd101 ()
	{
		mTutorial2Arrow1.SetActive (false);
		mCharecter.SetActive (true);
		onNext ();
	}

	void onEnd103 ()
	{
		onNext ();
	}

	void onEquipItemBuy (GameObject gameObject)
	{
		mPopupItemBuy.buyDelegate = onBuyItem;
		// The popup calls onBuyItem when the purchase goes through.
		mPopupItemBuy.popup (mItemInfo);
	}

	void onBuyItem ()
	{
		mTutorial3Arrow.SetActive (false);
		mBtnArmor.enabled = false;

		mLabelGold.text = SingletonTemplete<UserInfoManager>.Instance.getGold ().ToString ();
		// Read before the equip index is raised below, so it names the armor just bought.
		ItemEquip item = SingletonTemplete<ItemManager>.Instance.getNextEquipItem ((int)ItemManager.EQUIP_ITEM_CATEGORY.EQUIP_ARMOR);
		AudioManager.Instance.Play ("e_upgrade");
		IgaworksUnityPluginAOS.Adbrix.retention ("Inventory", item.name);
		int index = SingletonTemplete<UserInfoManager>.Instance.getEquipItem ((int)ItemManager.EQUIP_ITEM_CATEGORY.EQUIP_ARMOR);
		SingletonTemplete<UserInfoManager>.Instance.setEquipItem ((int)ItemManager.EQUIP_ITEM_CATEGORY.EQUIP_ARMOR, index + 1);
		// The tutorial counts as finished once the armor is bought, even before the remaining
		// talk.
		SingletonTemplete<UserInfoManager>.Instance.setTutorial (true);

		updateHeroinStat ();
		updateEquipItem ();
		updateEquipNextItem ();
		mHeroLayout.updateLayout ();	

		mParticle.gameObject.SetActive (true);
		// The particle plays for three seconds before the talk resumes.
		Invoke ("onBuyItemNext", 3);
	}

	void onBuyItemNext ()
	{
		mCharecter.SetActive (true);
		onNext ();
	}

	public void onNext ()
	{
		mTalkIndex++;
		// After the last entry the scene is replaced, so the tutorial cannot be returned to.
		if (mTalkIndex < mTalkDatas.Count) {
			loadTalkData ();
		} else {
			SceneManager.Instance.replaceScene ("WorldMap");
		}
	}

	void updateHeroinStat ()
	{
		mLabelNickName.text = SingletonTemplete<UserInfoManager>.Instance.getNickname ();
		SingletonTemplete<UserInfoManager>.Instance.updateStat ();
		int atk = SingletonTemplete<UserInfoManager>.Instance.getAtk ();
		int cha = SingletonTemplete<UserInfoManager>.Instance.getCha ();
		mLabelAtk.text = atk.ToString ();
		mLabelCha.text = cha.ToString ();
		// Each bar is the stat's fraction of its maximum; the float cast avoids integer division.
		mProgressBarAtk.value = atk / (float)Integers.MAX_ATK;
		mProgressBarCha.value = cha / (float)Integers.MAX_CHA;
	}

	void updateEquipItem ()
	{
		for (int i = 0; i < mEquipItems.Length; i++) {
			ItemEquip item = SingletonTemplete<ItemManager>.Instance.getEquipItem (i);
			// Empty slots are skipped and keep their last layout.
			if (item != null) {
				mEquipItems [i].updateLayout (item);		
			}
		}
	}

	void updateEquipNextItem ()
	{		
		for (int i = 0; i < mEquipBuyItems.Length; i++) {
			ItemEquip item = SingletonTemplete<ItemManager>.Instance.getNextEquipItem (i);
			mEquipBuyItems [i].updateLayout (item);
			// When the owned index equals the next item's index, the slot is shown at max level.
			if (SingletonTemplete<UserInfoManager>.Instance.getEquipItem (i) == item.index) {
				mEquipBuyItems [i].setItemMaxLevel ();
			}
		}
	}
}

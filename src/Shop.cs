/*
 * Shop scene that shows the current day and time of day, swaps between talk and trade panels, and
 * sells items. onClick stores the tapped item's index in mLastItemIndex and opens the buy popup,
 * and onBuyItem reads that same index, so onClick must run first.
 */
using System;
using System.Collections;
using UnityEngine;

public class Shop : Scene
{
	public GameObject mLayout1;
	public GameObject mLayout2;

	public ShopItemScrollView mItemScrollView;
	public UILabel mLabelDay;
	private int mLastItemIndex;

	public GameObject mLayoutBox1;
	public GameObject mLayoutBox2;
	public UILabel mLabelTalk;

	public ShopBuy mPopupShopBuy;

	private void Start()
	{
		GetComponentInChildren<TopBar>().setTitle(Strings.TITLE_SHOP);
		int playDay = SingletonTemplete<UserInfoManager>.Instance.getPlayDay();
		int playProcess = SingletonTemplete<UserInfoManager>.Instance.getPlayProcess();
		// The play process maps through TOWN_PROCESS to a day/night index, and the label shows
		// playDay + 1, so a stored day of 0 reads as day 1.
		int process = Integers.TOWN_PROCESS[playProcess];
		this.mLabelDay.text = string.Format(Strings.FORMAT_DAY, playDay + 1, Strings.DAY_NIGHT[process]);
	}

	public void onTalk()
	{
		this.mLayoutBox1.SetActive(false);
		this.mLayoutBox2.SetActive(true);
		this.mLabelTalk.text = Strings.MENT_SHOP[UnityEngine.Random.Range(0, Strings.MENT_SHOP.Length)];
	}

	public void onTrade()
	{
		this.mLayout1.SetActive(false);
		this.mLayout2.SetActive(true);
	}

	private void onBuyItem()
	{
		ArrayList questInfos = SingletonTemplete<ItemManager>.Instance.questInfos;
		Item item = (Item)questInfos[this.mLastItemIndex];
		int gold = SingletonTemplete<UserInfoManager>.Instance.getGold();
		// Equal gold is enough: with 100 gold, an item priced 100 is bought and leaves 0.
		if (gold >= item.price)
		{
			Singleton<AudioManager>.Instance.Play("e_buy");
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Shop", item.name);
			SingletonTemplete<UserInfoManager>.Instance.minusGold(item.price);
			SingletonTemplete<UserInfoManager>.Instance.addQuestItemBuy(this.mLastItemIndex);
			Base.refresh();
			this.mItemScrollView.updateItem(this.mLastItemIndex);
		}
		else
		{
			// When gold is short, a confirm box offers the offer wall on OK.
			Base.instance.popupBoxOkCancel(Strings.MENT_LOW_GOLD, delegate()
			{
				Base.instance.showOfferWall1();
			}, null);
		}
	}

	public void onClick(GameObject gameObject)
	{
		// The button's object name must be its decimal index into questInfos, because int.Parse
		// throws on any other name.
		this.mLastItemIndex = int.Parse(gameObject.name);
		ArrayList questInfos = SingletonTemplete<ItemManager>.Instance.questInfos;
		QuestItem questItem = (QuestItem)questInfos[this.mLastItemIndex];
		this.mPopupShopBuy.popupAnimation(questItem);
	}

	public void onNext()
	{
		this.mLayoutBox1.SetActive(true);
		this.mLayoutBox2.SetActive(false);
	}
}

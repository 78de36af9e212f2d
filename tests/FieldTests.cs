/*
 * Scenario tests play the field, inventory, check screens and dungeon from a saved game past the
 * tutorial. Saved writes the profile, starts the game, applies equipment, recomputes stats and
 * enters the world map. The other helpers tap repeatedly, push a scene as the story would, or read
 * the top line of the screen dump, which lists the scene stack as "scene: Top < … < Main". Many
 * checks rest on worked numbers: start gold 1000, field monsters with 100 HP, and a dungeon boss
 * with 15000 HP, where a bomb deals 3000.
 */
using System;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class FieldTests : GameTest
	{
		const string M1 = "Field/monster1/";
		const string FIELD_ITEM = "Field/mPopupFieldItem/mGoldUp/";
		const string UPGRADE = "Field/mPopupEquipUpgrade/";
		const string BOSS = "Dungeon/mBossMonster/";
		/// <summary>
		/// Shared answers to the OK/Cancel popup that purchases and dungeon prompts open.
		/// </summary>
		const string OK = "click Base/mPopupBoxOkCancel onOK";
		const string CANCEL = "click Base/mPopupBoxOkCancel onCancel";

		/// <summary>A game saved past the tutorial, already visited today, with equipment levels per category (-1 none).</summary>
		void Saved(int days = 0, params int[] equip)
		{
			User.setNickname("용사");
			User.setPrologue(true);
			User.setTutorial(true);
			User.setLastPlayDate(DateTime.Today.ToString("yyyy-MM-dd"));
			for (int i = 0; i < days; i++) {
				User.addPlayDay();
			}
			Start();
			// Equipment goes in after Start, and updateStat then recomputes attack and charm from
			// it before the world map opens.
			for (int i = 0; i < equip.Length; i++) {
				User.setEquipItem(i, equip[i]);
			}
			User.updateStat();
			Run("click Main onStart");
		}

		void Tap(string path, int times)
		{
			for (int i = 0; i < times; i++) {
				Run("tap " + path);
			}
		}

		/// <summary>Opens a scene as the story does when it replaces itself with one.</summary>
		void Push(string scene)
		{
			Singleton<SceneManager>.Instance.pushScene(scene);
			mPlayer.Settle();
		}

		/// <summary>
		/// The first line of the screen dump is the scene stack, for example "scene: Inventory &lt;
		/// WorldMap &lt; Main" with the top scene on the left.
		/// </summary>
		string Scene() { return Run("show").Split('\n')[0]; }

		[Fact]
		public void FieldTapsHurtMonstersPayGoldAndRespawn()
		{
			// Only category 5 is equipped, at level 4, and it gives a field attack of 41.
			Saved(0, -1, -1, -1, -1, -1, 4);
			User.setFieldGoldUp(0);
			User.setFieldResponseSpeed(1);
			Run("click WorldMap onField");
			Assert.Equal("필드", Text("Field/mTopBar/mTitle"));
			Assert.Equal("Background/bg_field_stage1", Get<UI2DSprite>("Field/mSpriteBackground").sprite2D.name);
			Assert.Equal("41", Text("Field/mLabelAtk"));

			// One tap does 41 damage, so 100 HP drops to 59, while monster2 is untouched.
			Run("tap Field/monster1");
			Assert.Equal("59/100", Text(M1 + "mMonsterObject/mLabelHp"));
			Assert.Equal("100/100", Text("Field/monster2/mMonsterObject/mLabelHp"));
			// Three taps deal 123 damage, which kills the monster; with gold-up 0 the kill pays 4,
			// so 1000 becomes 1004, and the monster swaps to the respawn circle.
			Tap("Field/monster1", 2);
			Assert.Equal(1004, User.getGold());
			Assert.Equal("1004", Text("Field/mTopBar/mGold"));
			Assert.Equal("+4", Text(M1 + "mGoldAnim/mLableGold"));
			Assert.False(Active(M1 + "mMonsterObject"));
			Assert.True(Active(M1 + "mSpriteCircleFront"));
			// A tap on the empty spot pays nothing, and at 4.5 s the monster is still down.
			Run("tap Field/monster1", "wait 4.5");
			Assert.Equal(1004, User.getGold());
			Assert.False(Active(M1 + "mMonsterObject"));
			// With response speed 1 it respawns between 4.5 and 5.5 s, at full HP and with the
			// back circle hidden.
			Run("wait 1");
			Assert.True(Active(M1 + "mMonsterObject"));
			Assert.False(Active(M1 + "mSpriteCircleBack"));
			Assert.Equal("100/100", Text(M1 + "mMonsterObject/mLabelHp"));
		}

		[Fact]
		public void RespawnTimeIsKeptAcrossVisitsAndHiddenMonsterPaysItsOwnGold()
		{
			Saved(0, 4, 4, 4, 4, 4, 4);
			// The respawn timer is kept across visits: 3 s pass before leaving and 2 s after
			// returning, and the monster is still down.
			Run("click WorldMap onField", "tap Field/monster2", "wait 3", "click Field/mTopBar onBack", "wait 10", "click WorldMap onField", "wait 2");
			Assert.False(Active("Field/monster2/mMonsterObject"));
			// Another 2.5 s brings it back, within 7.5 s of field time.
			Run("wait 2.5");
			Assert.True(Active("Field/monster2/mMonsterObject"));
			Run("click Field/mTopBar onBack");

			User.setFieldMonsterLevel(1);
			Run("click WorldMap onField");
			int paid = 0;
			// Monster variants are random, so the loop tries up to 40 rounds until a hidden one is
			// killed.
			for (int round = 0; round < 40 && paid != 20; round++) {
				foreach (string monster in new[] { "Field/monster1", "Field/monster2", "Field/monster3" }) {
					int gold = User.getGold();
					// A monster counts as hidden when its skeleton asset name ends in the ani4
					// suffix; that variant pays 20 and the others pay 5.
					bool hidden = Get<SkeletonAnimation>(monster + "/mMonsterObject/mSpineObject").skeletonDataAsset.name.EndsWith("ani4_SkeletonData");
					Tap(monster, 3);
					paid = User.getGold() - gold;
					Assert.Equal(hidden ? 20 : 5, paid);
					if (hidden) {
						break;
					}
				}
				// The wait lets the killed monsters respawn before the next round.
				Run("wait 8");
			}
			Assert.Equal(20, paid);
		}

		[Fact]
		public void GoldUpItemIsBoughtAfterAskingAndItsMessageShowsThreeSeconds()
		{
			Saved();
			Run("click WorldMap onField");
			Assert.False(Active("Field/mBtnGoldUp"));
			Run("click Field onFieldItem");
			Assert.Equal("황금 주머니 1단계", Text(FIELD_ITEM + "mLabelName"));
			Assert.Equal("500", Text(FIELD_ITEM + "mLabelGold"));
			// Buying first asks for confirmation; only OK spends the 500 and sets the gold-up
			// level to 0, the first tier, after which the next tier at 1500 is offered.
			Run("click " + FIELD_ITEM + " onItemBuy");
			Assert.Equal(string.Format(Strings.MENT_ITEM_BUY_CONFIRM, "황금 주머니 1단계"), Text("Base/mPopupBoxOkCancel/mLabelText"));
			Run(OK);
			Assert.Equal(500, User.getGold());
			Assert.Equal(0, User.getFieldGoldUp());
			Assert.Equal("황금 주머니 2단계", Text(FIELD_ITEM + "mLabelName"));
			Assert.Equal("1500", Text(FIELD_ITEM + "mLabelGold"));

			Run("click Field/mPopupFieldItem onClose");
			Assert.False(Active("Field/mPopupFieldItem"));
			Assert.Equal("icon_field_gold1", Get<UIButton>("Field/mBtnGoldUp").normalSprite);
			Assert.Equal("1마리당 획득골드 1 증가/3(+1)", Text("Field/mBtnGoldUp/mObjectMessage/mLabelValue"));
			// The icon message is still shown 1.8 s after the tap and is hidden by 2.1 s.
			Run("click Field onGoldUpIcon", "wait 1.8");
			Assert.True(Active("Field/mBtnGoldUp/mObjectMessage"));
			Run("wait 0.3");
			Assert.False(Active("Field/mBtnGoldUp/mObjectMessage"));
		}

		[Fact]
		public void GoldUpItemShowsCompleteAtLastLevelAndLowGoldOffersFreeCharge()
		{
			Saved();
			// At level 2 the next tier costs more than the 1000 gold held, so buying offers free
			// charge, and OK opens the offer wall without changing the level.
			User.setFieldGoldUp(2);
			Run("click WorldMap onField", "click Field onFieldItem", "click " + FIELD_ITEM + " onItemBuy");
			Assert.Equal(Strings.MENT_LOW_GOLD, Text("Base/mPopupBoxOkCancel/mLabelText"));
			Assert.Contains("[android] getOfferWallAd()", Run(OK));
			Assert.Equal(2, User.getFieldGoldUp());
			Assert.True(Active(FIELD_ITEM + "mProcessObjects/0"));

			// Level 3 is the last, so reopening the popup shows the complete objects in place of
			// the progress ones.
			User.setFieldGoldUp(3);
			Run("click Field/mPopupFieldItem onClose", "click Field/mTopBar onBack", "click WorldMap onField", "click Field onFieldItem");
			Assert.True(Active(FIELD_ITEM + "mCompleteObjects/0"));
			Assert.False(Active(FIELD_ITEM + "mProcessObjects/0"));
			Assert.Equal("황금 주머니 4단계", Text(FIELD_ITEM + "mLabelName"));
		}

		[Fact]
		public void FieldUpgradePopupEquipsRecomputesStatsAndFieldAttack()
		{
			Saved();
			Run("click WorldMap onField", "click Field onEquipUpgrde");
			Assert.Equal("1", Text(UPGRADE + "mLabelAtk"));
			Run("click " + UPGRADE + "mEquipBuyItems/5 onEquipItemBuy " + UPGRADE + "mEquipBuyItems/5/mButton");
			Assert.Equal("나무 검", Text(UPGRADE + "mEquipBuyLayout/mLabelName"));
			Assert.False(Active(UPGRADE + "mHeroLayout/mSpriteEquip/5"));
			// The wooden sword costs 300, leaving 700; it raises attack from 1 to 6, so the bar
			// reads 0.06, and the slot now offers the next sword.
			Run("click " + UPGRADE + "mEquipBuyLayout onBuy");
			Assert.Equal(700, User.getGold());
			Assert.Equal(0, User.getEquipItem(5));
			Assert.Equal("6", Text(UPGRADE + "mLabelAtk"));
			Assert.Equal(0.06f, Get<UIProgressBar>(UPGRADE + "mProgressAtk").value, 3);
			Assert.True(Active(UPGRADE + "mHeroLayout/mSpriteEquip/5"));
			Assert.Equal("equip_sword1", Get<UISprite>(UPGRADE + "mHeroLayout/mSpriteEquip/5").spriteName);
			Assert.Equal("철검", Text(UPGRADE + "mEquipBuyItems/5/mLabelName"));
			// The field attack label does not change until the popup closes.
			Assert.Equal("1", Text("Field/mLabelAtk"));
			Run("click " + UPGRADE + " onClose");
			Assert.Equal("6", Text("Field/mLabelAtk"));
			// The new attack of 6 takes 100 HP to 94 in one tap.
			Run("tap Field/monster1");
			Assert.Equal("94/100", Text(M1 + "mMonsterObject/mLabelHp"));
		}

		[Fact]
		public void InventoryAndEquipCheckUpgradeStopAtLastLevelAndOfferFreeChargeOnLowGold()
		{
			// Category 0 starts at level 3 and category 5 at level 4; the levels shown are one
			// higher, so Lv.5 means level 4.
			Saved(0, 3, -1, -1, -1, -1, 4);
			User.addGold(10000);
			Run("click WorldMap/mBottomBar onInventory", "click Inventory/mTabContents/0/mEquipBuyItems/0 onEquipItemBuy", "click Inventory/mEquipBuyLayout onBuy");
			Assert.Equal(4, User.getEquipItem(0));
			Assert.Equal("Lv.5", Text("Inventory/mEquipItemLayouts/mEquipItems/0/mLabelLevel"));
			Assert.Equal("51", Text("Inventory/mLabelAtk"));
			Assert.Equal("20", Text("Inventory/mLabelCha"));
			// Category 0 has reached its last level, so its buy button is disabled and overlaid,
			// and the same holds for category 5, which was already at 4.
			Assert.False(Get<UIButton>("Inventory/mTabContents/0/mEquipBuyItems/0/mButton").isEnabled);
			Assert.True(Active("Inventory/mTabContents/0/mEquipBuyItems/0/mOverlay"));
			Assert.False(Get<UIButton>("Inventory/mTabContents/0/mEquipBuyItems/5/mButton").isEnabled);
			Assert.True(Get<UIButton>("Inventory/mTabContents/0/mEquipBuyItems/1/mButton").isEnabled);

			// Gold stays 100 through the failed buy below, so the upgrade cost 10000: 11000 −
			// 10000 − 900 = 100.
			User.minusGold(900);
			Push("EquipCheck");
			Run("click EquipCheck/mEquipBuyItems/1 onEquipItemBuy", "click EquipCheck/mEquipBuyLayout onBuy");
			Assert.Equal(Strings.MENT_LOW_GOLD, Text("Base/mPopupBoxOkCancel/mLabelText"));
			// With too little gold, OK on the prompt opens the offer wall, and category 1 stays
			// unequipped.
			Assert.Contains("[android] getOfferWallAd()", Run(OK));
			Assert.Equal(-1, User.getEquipItem(1));
			Assert.Equal(100, User.getGold());
			Assert.False(Get<UIButton>("EquipCheck/mEquipBuyItems/0/mButton").isEnabled);
		}

		[Fact]
		public void InventoryTabsStatsQuestItemsAndHappyEndings()
		{
			// Head level 0 gives attack 2 and charm 1.
			Saved(0, 0);
			User.addQuestItemBuy(2);
			User.addManEnding(0, UserInfoManager.ENDING_HAPPY);
			User.addManEnding(4, UserInfoManager.ENDING_HAPPY);
			User.addManEnding(5, UserInfoManager.ENDING_NORMAL);
			Run("click WorldMap/mBottomBar onInventory");
			// The inventory opens on tab 0, with the equipment layout shown and the other tabs
			// hidden.
			Assert.Equal("scene: Inventory < WorldMap < Main", Scene());
			Assert.Equal("인벤토리", Text("Inventory/mTopBar/mTitle"));
			Assert.Equal("용사", Text("Inventory/mLabelNickName"));
			Assert.Equal("2", Text("Inventory/mLabelAtk"));
			Assert.Equal("1", Text("Inventory/mLabelCha"));
			Assert.True(Active("Inventory/mTabContents/0") && Active("Inventory/mEquipItemLayouts"));
			Assert.False(Active("Inventory/mTabContents/1"));
			Assert.Equal("icon_head1", Get<UISprite>("Inventory/mEquipItemLayouts/mEquipItems/0/mSpriteIcon").spriteName);

			Run("click Inventory onTabButton Inventory/mTabButtons/1");
			Assert.True(Active("Inventory/mTabContents/1"));
			Assert.False(Active("Inventory/mTabContents/0") || Active("Inventory/mEquipItemLayouts"));
			Assert.Equal("btn_p14_tab2_sel", Get<UIButton>("Inventory/mTabButtons/1").normalSprite);
			Assert.Equal("btn_p14_tab1_off", Get<UIButton>("Inventory/mTabButtons/0").normalSprite);
			Transform grid = Player.Find("Inventory/mTabContents/1/mGrid").transform;
			// Only quest item 2 was bought, so the grid holds a single entry named from the item
			// table.
			Assert.Equal(1, grid.mChildren.Count);
			Assert.Equal(((Item)SingletonTemplete<ItemManager>.Instance.questInfos[2]).name, grid.mChildren[0].GetComponent<InventoryQuestItem>().mLabelName.text);

			// Pressing the tab that is already selected is refused.
			Assert.Contains("can't be pressed", Run("click Inventory onTabButton Inventory/mTabButtons/1"));
			Run("click Inventory onTabButton Inventory/mTabButtons/2");
			// Only happy endings count: heroines 0 and 4 make 2 of 9, and the normal ending of 5
			// adds nothing.
			Assert.Equal("2/9", Text("Inventory/mTabContents/2/mLabelHappEndingCount"));
			Assert.Equal("p14_star_1", Get<UISprite>("Inventory/mTabContents/2/mSpriteHappyEndingStars/1").spriteName);
			Assert.Equal("p14_star_2", Get<UISprite>("Inventory/mTabContents/2/mSpriteHappyEndingStars/2").spriteName);
		}

		/// <summary>A day talk skipped on play day `days`: the story then replaces itself with its check.</summary>
		void FromStory(int days, params int[] equip)
		{
			User.initTown(0);
			Saved(days, equip);
			// Talk skip on a story day replaces the talk with a check scene chosen by the play-day
			// count.
			Run("click WorldMap OnPressTown WorldMap/mBtnTowns/0", "click Town/mPopupDownload onClose", "click Town onClick Town/mButtons/1", "click Talk onSkip Talk/mButtonSkip");
		}

		[Fact]
		public void EquipCheckAndLoveCheckLeadToFieldStoryInventoryAndGoldShop()
		{
			// Play day 4 leads to the equipment check, whose story button pops it back to the
			// town.
			FromStory(4);
			Assert.Equal("scene: EquipCheck < Town < WorldMap < Main", Scene());
			Assert.Equal("장비 점검", Text("EquipCheck/mTopBar/mTitle"));
			Run("click EquipCheck onStory");
			Assert.Equal("scene: Town < WorldMap < Main", Scene());
			// A different town button's talk, once skipped, returns to the town with no check.
			Run("click Town onClick Town/mButtons/2", "click Talk onSkip Talk/mButtonSkip");
			Assert.Equal("scene: Town < WorldMap < Main", Scene());

			// Play day 7 leads to the love check, which links to the inventory, the gold shop
			// popup and the field.
			FromStory(7);
			Assert.Equal("호감도 확인", Text("LoveCheck/mTopBar/mTitle"));
			Assert.Equal("0", Text("LoveCheck/mLabelCha"));
			Run("click LoveCheck onInventory");
			Assert.Equal("scene: Inventory < LoveCheck < Town < WorldMap < Main", Scene());
			// Buying head level 0 in the pushed inventory raises charm, and the love check shows 1
			// once the inventory is closed.
			Run("click Inventory/mTabContents/0/mEquipBuyItems/0 onEquipItemBuy", "click Inventory/mEquipBuyLayout onBuy", "click Inventory/mTopBar onBack");
			Assert.Equal("1", Text("LoveCheck/mLabelCha"));
			Run("click LoveCheck onGoldBuy");
			Assert.True(Active("Base/mGoldPopup"));
			Run("click Base/mGoldPopup onClose", "click LoveCheck onField");
			Assert.Equal("scene: Field < Town < WorldMap < Main", Scene());
			Run("click Field/mTopBar onBack");

			// Fully equipped on day 4, the story skips the equipment check and stays in town.
			FromStory(4, 4, 4, 4, 4, 4, 4);
			Assert.Equal("scene: Town < WorldMap < Main", Scene());
		}

		[Theory]
		[InlineData(-1, 40, Strings.MENT_ENDING_EQUIP)]
		[InlineData(-1, 39, Strings.MENT_ENDING_NONE)]
		[InlineData(2, 40, Strings.MENT_ENDING_HAPPY)]
		[InlineData(2, 39, Strings.MENT_ENDING_NORMAL)]
		public void LoveCheckForecastsTheEndingFromCharmAndLove(int armor, int love, string ending)
		{
			// Category 1, the armor slot, decides the needed charm: with none equipped, 40 love
			// forecasts the equipment ending and 39 forecasts no ending; at level 2 they give
			// happy and normal.
			Saved(0, -1, armor);
			User.addHeroinLove(0, love);
			Push("LoveCheck");
			Assert.Equal(ending, Text("LoveCheck/mChInfos/0/mLabelEnding"));
			Assert.Equal("리나", Text("LoveCheck/mChInfos/0/mLabelName"));
			Assert.Equal(love.ToString(), Text("LoveCheck/mChInfos/0/mLabelLove"));
			Assert.Equal("필요 매력 13", Text("LoveCheck/mChInfos/2/mLabelEquip"));
			// The gauge sprite is set only once love reaches 40 and stays null below it.
			Assert.Equal(love >= 40 ? "p14_gauge_attack" : null, Get<UISprite>("LoveCheck/mChInfos/0/mProgressLove").spriteName);
		}

		void ToDungeon(string answer)
		{
			// The answer goes to the popup that the dungeon button opens; both answers still enter
			// the dungeon.
			Run("click WorldMap OnPressTown WorldMap/mBtnTowns/0", "click Town/mPopupDownload onClose", "click Town onClick Town/mButtons/3", answer);
		}

		[Fact]
		public void DungeonTapsBombsRageFirstClearRewardAndEndingTalk()
		{
			// Day 15 and full equipment give a dungeon attack of 106; the extra 1500 makes 2500
			// gold.
			Saved(15, 4, 4, 4, 4, 4, 4);
			User.addGold(1500);
			ToDungeon(OK);
			Assert.Equal("아르테 마을 던전", Text("Dungeon/mTopBar/mTitle"));
			Assert.Equal("106", Text("Dungeon/mLabelAtk"));
			// One tap takes the 15000 boss to 14894.
			Run("tap Dungeon/mBossMonster");
			Assert.Equal("14894/15000", Text(BOSS + "mLabelHp"));

			// With no bombs held, using one offers 5 for 2000, and buying them leaves 500.
			Run("click Dungeon onUseBoom");
			Assert.Equal(string.Format(Strings.MENT_BOOM_BUY, 5, 2000), Text("Base/mPopupBoxOkCancel/mLabelText"));
			Run(OK);
			Assert.Equal("5", Text("Dungeon/mLabelBoomCount"));
			Assert.Equal(500, User.getGold());
			Run("click Dungeon onUseBoom");
			// A bomb deals 3000: 14894 → 11894.
			Assert.Equal("11894/15000", Text(BOSS + "mLabelHp"));
			Run("click Dungeon onUseBoom", "click Dungeon onUseBoom", "click Dungeon onUseBoom");
			// Three more bombs bring it to 2894, and 13 taps to 1516, which is still not enraged.
			Tap("Dungeon/mBossMonster", 13);
			Assert.False(Active(BOSS + "mSpineEffect"));
			// One more tap takes it to 1410 and triggers rage: effect shown, music switched and
			// the animation at double speed.
			Run("tap Dungeon/mBossMonster");
			Assert.True(Active(BOSS + "mSpineEffect"));
			Assert.Equal("b_dungeon_2", AudioController.sMusic.mID);
			Assert.Equal(2f, Get<SkeletonAnimation>(BOSS + "mSpineMonster").state.TimeScale);

			// The last bomb would go below zero, so HP is shown as 0; the first clear pays 1000,
			// making 1500 gold, and marks the town and boss cleared.
			Run("click Dungeon onUseBoom");
			Assert.Equal("0/15000", Text(BOSS + "mLabelHp"));
			Assert.Equal(string.Format(Strings.MENT_CLEAR_DUNGEON, 1000), Text("Base/mPopupBoxOk/mLabelText"));
			Assert.Equal(1500, User.getGold());
			// Closing the clear popup pushes the ending talk.
			Assert.True(User.getTownClear(0) && User.getClearBoss());
			Run("click Base/mPopupBoxOk onCancel");
			Assert.Equal("scene: Talk < Town < WorldMap < Main", Scene());
			Assert.Equal(Talk.TYPE_ENDING, ((TalkObject)SingletonTemplete<SceneData>.Instance.getValue(Strings.KEY_OBJECT)).talkType);
		}

		[Fact]
		public void DungeonAsksBeforeLeavingRefusesBombsWithoutGoldAndRepeatClearPaysNothing()
		{
			Saved(15, 4, 4, 4, 4, 4, 4);
			User.setTownClear(0, true);
			User.setBoomCount(4);
			ToDungeon(CANCEL);
			// The device back key asks before leaving; OK returns to town, while Cancel on the
			// top-bar back keeps the dungeon open.
			Run("back");
			Assert.Equal(Strings.MENT_DUNGEON_EXIT, Text("Base/mPopupBoxOkCancel/mLabelText"));
			Run(OK);
			Assert.Equal("scene: Town < WorldMap < Main", Scene());
			Run("click Town onClick Town/mButtons/3", CANCEL, "click Dungeon/mTopBar onBack");
			Assert.True(Active("Base/mPopupBoxOkCancel"));
			Run(CANCEL);
			Assert.Equal("scene: Dungeon < Town < WorldMap < Main", Scene());

			// Four held bombs take the boss to 3000; the fifth use offers a purchase that 1000
			// gold cannot cover, so a low-gold prompt follows.
			Run("click Dungeon onUseBoom", "click Dungeon onUseBoom", "click Dungeon onUseBoom", "click Dungeon onUseBoom", "click Dungeon onUseBoom", OK);
			Assert.Equal(Strings.MENT_LOW_GOLD, Text("Base/mPopupBoxOkCancel/mLabelText"));
			Assert.Equal(0, User.getBoomCount());
			Assert.Equal(1000, User.getGold());
			Assert.Contains("[android] getOfferWallAd()", Run(OK));
			// 29 taps of 106 make 3074, enough for the last 3000 HP, where 28 would leave 32; a
			// repeat clear shows the second message and pays nothing.
			Tap("Dungeon/mBossMonster", 29);
			Assert.Equal(Strings.MENT_CLEAR_DUNGEON2, Text("Base/mPopupBoxOk/mLabelText"));
			Assert.Equal(1000, User.getGold());
			// After the clear, the back button shows no exit prompt, and the scene stack stays on
			// the dungeon.
			Run("click Dungeon/mTopBar onBack");
			Assert.False(Active("Base/mPopupBoxOkCancel"));
			Assert.Equal("scene: Dungeon < Town < WorldMap < Main", Scene());
		}
	}
}

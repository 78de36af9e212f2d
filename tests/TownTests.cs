/*
 * Covers the world map, daily check-in, town day and night, talk types, shop, quest list and back
 * navigation. Each test writes save values through User and then calls Open. Open resets the host,
 * sets the billing server date, reloads Base and presses through the intro to the world map. The
 * scene stack is read from the first line of show, and the talk that was opened is read back from
 * SceneData.
 */
using System;
using System.Linq;
using Host;
using Xunit;

namespace Tests
{
	public class TownTests : GameTest
	{
		/// <summary>
		/// Base server date. Test days are offsets from it, so the check-in logic only sees day
		/// differences.
		/// </summary>
		static readonly DateTime DAY = new DateTime(2024, 3, 1);

		/// <summary>Starts a game saved past the tutorial on server day `day` (already visited that day unless `newDay`) and opens the world map.</summary>
		string Open(int day = 0, bool newDay = false)
		{
			User.setNickname("용사");
			User.setPrologue(true);
			User.setTutorial(true);
			if (!newDay) {
				User.setLastPlayDate(DAY.AddDays(day).ToString("yyyy-MM-dd"));
			}
			mPlayer.Reset();
			BillingServer.Date = DAY.AddDays(day);
			mPlayer.Load("Base");
			mPlayer.Settle();
			return Run("click Base onClickIntro Base/mIntro", "click Main onStart");
		}

		void Days(int days, int process = 0)
		{
			for (int i = 0; i < days; i++) {
				User.addPlayDay();
			}
			User.setPlayProcess(process);
		}

		/// <summary>
		/// The first line of show lists the scene stack, topmost first.
		/// </summary>
		string Scene() { return Run("show").Split('\n')[0]; }

		/// <summary>
		/// The town stores the talk it opens in SceneData under KEY_OBJECT, and the tests read its
		/// type and indexes back from there.
		/// </summary>
		static TalkObject Talked() { return (TalkObject)SingletonTemplete<SceneData>.Instance.getValue(Strings.KEY_OBJECT); }

		[Fact]
		public void WorldMapOpensTownsAndField()
		{
			// Town 1 is open and the first-clear flag for town 0 is set, so after a short wait the
			// hero message appears once. Three taps close it and clear the flag.
			User.setIsOpenTown(1, true);
			User.setFirstTownClear(0, true);
			Days(5);
			Open();
			Run("wait 1");
			Assert.True(Active("Base/heroMentLayout"));
			Assert.False(User.getFirstTownClear(0));
			Run("click Base/heroMentLayout onNext", "click Base/heroMentLayout onNext", "click Base/heroMentLayout onNext");
			Assert.False(Active("Base/heroMentLayout"));

			// Town 2 is locked. Town 1 is open but is not the current town, so entering it asks
			// MENT_WORLDMAP_RESTART, and confirming restarts the day count there.
			Run("click WorldMap OnPressTown WorldMap/mBtnTowns/2");
			Assert.Equal(Strings.MENT_WORLDMAP_TOWNLOCK, Text("Base/mPopupBoxOk/mLabelText"));
			Run("click Base/mPopupBoxOk onCancel", "click WorldMap OnPressTown WorldMap/mBtnTowns/1");
			Assert.Equal(Strings.MENT_WORLDMAP_RESTART, Text("Base/mPopupBoxOkCancel/mLabelText"));
			Run("click Base/mPopupBoxOkCancel onOK");
			Assert.Equal("scene: Town < WorldMap < Main", Scene());
			Assert.Equal(1, User.getPlayTown());
			Assert.Equal("1일째 낮", Text("Town/mLabelDay"));
			Assert.Equal("벨로나 항구", Text("Town/mTopBar/mTitle"));
			Run("click Town onClick Town/mButtons/3", "click Base/heroMentLayout onNext");
			Assert.False(Active("Base/heroMentLayout"));

			// Entering the current town again goes straight in without the restart prompt.
			Run("click Town/mTopBar onBack", "click WorldMap OnPressTown WorldMap/mBtnTowns/1");
			Assert.Equal("scene: Town < WorldMap < Main", Scene());
			Run("click Town/mTopBar onBack", "click WorldMap onField");
			Assert.Equal("scene: Field < WorldMap < Main", Scene());

			// After a reload the cleared flag keeps the hero message from returning.
			Open();
			Run("wait 1");
			Assert.False(Active("Base/heroMentLayout"));
		}

		[Fact]
		public void DailyCheckInCountsServerDays()
		{
			// The first check-in shows 15 boxes with the first one edged. Closing the popup pays
			// 500, so gold goes from 1000 to 1500.
			Open(0, true);
			GoldBox[] boxes = Player.Find("Base/mTodayCheckPopup/mSpriteBg").GetComponentsInChildren<GoldBox>();
			Assert.Equal(15, boxes.Length);
			Assert.Equal("15일", boxes[14].mLabelDay.text);
			Assert.True(boxes[0].mSpriteEdge.activeSelf);
			Run("click Base/mTodayCheckPopup onClose");
			Assert.Equal(1500, User.getGold());

			// The next day edges box 1. The same day again shows no popup. Day 3 skips a day and
			// restarts at box 0. Day 4 goes on to box 1. The first box is greyed only when a later
			// box is current.
			int[] days = { 1, 1, 3, 4 };
			int[] marked = { 1, -1, 0, 1 };
			for (int i = 0; i < days.Length; i++) {
				Open(days[i], true);
				Assert.Equal(marked[i] >= 0, Active("Base/mTodayCheckPopup"));
				if (marked[i] >= 0) {
					boxes = Player.Find("Base/mTodayCheckPopup/mSpriteBg").GetComponentsInChildren<GoldBox>();
					Assert.True(boxes[marked[i]].mSpriteEdge.activeSelf);
					Assert.Equal(marked[i] > 0, boxes[0].mSpriteDisable.activeSelf);
				}
			}
			Assert.Equal(1, User.getTodayCheckIndex());

			// From index 13 the next day takes the last box, and the world map gold label must
			// match the saved gold. After that the index wraps to 0.
			User.setTodayCheckIndex(13);
			Open(5, true);
			Run("click Base/mTodayCheckPopup onClose");
			Assert.Equal(User.getGold(), int.Parse(Text("WorldMap/mTopBar/mGold")));
			Assert.Equal(3500, User.getGold());
			Open(6, true);
			Assert.Equal(0, User.getTodayCheckIndex());
		}

		[Fact]
		public void TownDayAndNightTurnOffAndTalk()
		{
			// Process 2 is the daytime phase. The download popup reports both files done before it
			// can be closed.
			Days(0, 2);
			Open();
			Run("click WorldMap OnPressTown WorldMap/mBtnTowns/0");
			Assert.Equal("1일째 낮", Text("Town/mLabelDay"));
			Assert.Equal("아르테 마을", Text("Town/mTopBar/mTitle"));
			Assert.Equal("2/2", Text("Town/mPopupDownload/mLabelPercent"));
			Assert.Equal("완료", Text("Town/mPopupDownload/mLabelButton"));
			Run("click Town/mPopupDownload onClose");
			Assert.False(Active("Town/mPopupDownload"));

			// Skipping heroine 0's day talk records talk type 1 and turns the town to night, where
			// the shop button uses its night sprite and heroine 2 gives talk type 2.
			Run("click Town onClick Town/mButtons/0", "click Talk onSkip Talk/mButtonSkip");
			Assert.Equal((1, 0), (Talked().talkType, Talked().heroinIndex));
			Assert.Equal("1일째 밤", Text("Town/mLabelDay"));
			Assert.Equal("btn_town1_shop_2", Get<UIButton>("Town/mButtons/4").normalSprite);
			Run("click Town onClick Town/mButtons/2");
			Assert.Equal("scene: Talk < Town < WorldMap < Main", Scene());
			Assert.Equal((2, 2), (Talked().talkType, Talked().heroinIndex));

			// Each confirmed turn-off moves half a day: night to the next day, then day to night.
			Run("click Talk/mTopBar onBack", "click Base/mPopupBoxOkCancel onOK", "click Town onTurnOff");
			Assert.Equal(Strings.MENT_TURN_OFF, Text("Base/mPopupBoxOkCancel/mLabelText"));
			Run("click Base/mPopupBoxOkCancel onOK");
			Assert.Equal("2일째 낮", Text("Town/mLabelDay"));
			Run("click Town onTurnOff", "click Base/mPopupBoxOkCancel onOK");
			Assert.Equal("2일째 밤", Text("Town/mLabelDay"));
			Run("click Town onClick Town/mButtons/5");
			Assert.Equal("scene: Field < Town < WorldMap < Main", Scene());
		}

		[Fact]
		public void TownTalkTypesFollowQuestsAndIcons()
		{
			// Heroine 0's quest 1 is offered and quest 2 is in progress with heroine 1, giving
			// talk types 3 and 4. Heroine 2 has a happy ending, so she shows the complete icon and
			// gives talk type 1.
			User.setQuestProcess(2, UserInfoManager.QUEST_ING);
			User.addManEnding(2, UserInfoManager.ENDING_HAPPY);
			Days(7);
			Open();
			Run("click WorldMap OnPressTown WorldMap/mBtnTowns/0");
			Assert.Equal("map_quest", Get<UISprite>("Town/mQuestIconPositions/0/0").spriteName);
			Assert.Equal("map_quest_end", Get<UISprite>("Town/mQuestIconPositions/1/1").spriteName);
			Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => Active("Town/mQuestIconPositions/" + i + "/" + i)));
			Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => Active("Town/mCompleteIcons/" + i)));

			int[] types = { 3, 4, 1 };
			int[] quests = { 1, 2, 0 };
			for (int i = 0; i < 3; i++) {
				Run("click Town onClick Town/mButtons/" + i);
				Assert.Equal((types[i], quests[i], i), (Talked().talkType, Talked().questIndex, Talked().heroinIndex));
				Run("click Talk/mTopBar onBack", "click Base/mPopupBoxOkCancel onOK");
			}
		}

		[Fact]
		public void TownRefusesTalkAfterDay15AndDungeonBefore16()
		{
			// On day 15 the dungeon is refused. Two turn-offs reach day 16, where the dungeon
			// button opens.
			Days(14);
			Open();
			Run("click WorldMap OnPressTown WorldMap/mBtnTowns/0", "click Town onClick Town/mButtons/3");
			Assert.Equal(Strings.MENT_CANT_JOIN_DUNGEON, Text("Base/heroMentLayout/mTextBoxLayout/labelText"));
			Run("click Base/heroMentLayout onNext", "click Town onTurnOff", "click Base/mPopupBoxOkCancel onOK", "click Town onTurnOff", "click Base/mPopupBoxOkCancel onOK");
			Assert.Equal("16일째 낮", Text("Town/mLabelDay"));
			Assert.Equal("btn_map_dungeon_open", Get<UIButton>("Town/mButtons/3").normalSprite);

			// From day 16 talks are refused and turning off no longer advances the day, while the
			// dungeon asks to be joined.
			Run("click Town onClick Town/mButtons/0");
			Assert.Equal(Strings.MENT_CANT_JOIN_TALK, Text("Base/heroMentLayout/mTextBoxLayout/labelText"));
			Run("click Base/heroMentLayout onNext", "click Town onTurnOff", "click Base/mPopupBoxOkCancel onOK");
			Assert.Equal("16일째 낮", Text("Town/mLabelDay"));
			Run("click Base/heroMentLayout onNext", "click Town onClick Town/mButtons/3");
			Assert.Equal(Strings.MENT_JOIN_DUNGEON, Text("Base/mPopupBoxOkCancel/mLabelText"));
			Run("click Base/mPopupBoxOkCancel onOK");
			Assert.Equal("scene: Dungeon < Town < WorldMap < Main", Scene());
		}

		[Fact]
		public void ReviewOnDays3And9AndAdOn5And12Once()
		{
			// Day 3 at night: turning off logs the review request after a wait. Entering the town
			// again must not repeat it.
			Days(2, 3);
			Open();
			string said = Run("click WorldMap OnPressTown WorldMap/mBtnTowns/0", "click Town onTurnOff", "click Base/mPopupBoxOkCancel onOK", "wait 2");
			Assert.Contains("[android] sendAppReview(", said);
			Assert.DoesNotContain("showMiddleAd", said);
			said = Run("click Town/mTopBar onBack", "click WorldMap OnPressTown WorldMap/mBtnTowns/0");
			Assert.DoesNotContain("sendAppReview", said);
			// said keeps only the last loop's output, which covers the turn-offs into day 5 where
			// the middle ad is shown.
			for (int day = 4; day <= 5; day++) {
				said = Run("click Town onTurnOff", "click Base/mPopupBoxOkCancel onOK", "click Town onTurnOff", "click Base/mPopupBoxOkCancel onOK", "wait 2");
			}
			Assert.Contains("[android] showMiddleAd()", said);
			Assert.DoesNotContain("sendAppReview", said);
		}

		[Fact]
		public void ShopTalksAndSellsQuestItems()
		{
			Open();
			Run("click WorldMap OnPressTown WorldMap/mBtnTowns/0", "click Town onClick Town/mButtons/4", "click Shop onTalk");
			Assert.Contains(Text("Shop/mLayout1/mLayoutBox2/mLabelTalk"), Strings.MENT_SHOP);
			Run("click Shop onNext", "click Shop onTrade");
			const string ROWS = "Shop/mLayout2/mItemScrollView/mGridView/";
			Assert.Equal("고급 밀가루", Text(ROWS + "0/0/labelName"));
			Assert.Equal("2500", Text(ROWS + "17/17/labelGold"));

			// Buying the first item takes 300 gold (1000 to 700), records it as bought and
			// replaces its button with the sold label.
			Run("click " + ROWS + "0/0 onClick", "click Shop/mPopupShopBuy onBuy");
			Assert.Equal(700, User.getGold());
			Assert.Equal(1, User.getQuestItemBuy(0));
			Assert.Null(Get<UIButton>(ROWS + "0/0"));
			Assert.Equal("구매 완료", Text(ROWS + "0/0/mLabelSold"));
			Assert.Equal("700", Text("Shop/mTopBar/mGold"));

			// The last row costs 2500, more than the 700 left, so the low-gold prompt appears. Its
			// OK opens the offer wall and nothing is bought.
			Run("click " + ROWS + "17/17 onClick");
			Assert.Equal("오르골", Text("Shop/mPopupShopBuy/mLabelName"));
			Run("click Shop/mPopupShopBuy onBuy");
			Assert.Equal(Strings.MENT_LOW_GOLD, Text("Base/mPopupBoxOkCancel/mLabelText"));
			Assert.Contains("[android] getOfferWallAd()", Run("click Base/mPopupBoxOkCancel onOK"));
			Assert.Equal((700, 0), (User.getGold(), User.getQuestItemBuy(17)));
		}

		[Fact]
		public void QuestListShowsQuestsAndReplaysStory()
		{
			// Quests 0 and 1 are in progress with only quest 1's item bought, so they show counts
			// 0/1 and 1/1. The succeeded quest shows no count and is the only row with a story
			// button.
			User.setQuestProcess(0, UserInfoManager.QUEST_ING);
			User.setQuestProcess(1, UserInfoManager.QUEST_ING);
			User.addQuestItemBuy(1);
			User.setQuestProcess(2, UserInfoManager.QUEST_SUCCESS);
			Open();
			Run("click WorldMap/mBottomBar onQuest");
			QuestItemLayout[] rows = Player.Find("QuestList/mGrid").GetComponentsInChildren<QuestItemLayout>();
			Assert.Equal(new[] { "0/1", "1/1", "" }, rows.Select(r => r.mLabelCount.text));
			Assert.Equal("꽃밭 가꾸기", rows[2].mLabelTitle.text);
			Assert.Equal(new[] { false, false, true }, rows.Select(r => r.mBtnStory.gameObject.activeSelf));

			// Replaying the story opens a Talk over the quest list using that quest's story file.
			Run("click QuestList/mGrid/mPrefebItem(Clone) onShowStory QuestList/mGrid/mPrefebItem(Clone)/mBtnStory");
			Assert.Equal("scene: Talk < QuestList < WorldMap < Main", Scene());
			Assert.Equal("xml/quest3_story", Talked().filePath);
		}

		[Fact]
		public void BackLeavesTownAndShop()
		{
			// Back removes the shop from the stack first, and the next two backs leave the town
			// for the world map.
			Open();
			Run("click WorldMap OnPressTown WorldMap/mBtnTowns/0", "click Town onClick Town/mButtons/4", "back");
			Assert.Equal("scene: Town < WorldMap < Main", Scene());
			Assert.Null(Player.Find("Shop"));
			Run("back", "back");
			Assert.Equal("scene: WorldMap < Main", Scene());
			Assert.Null(Player.Find("Town"));
		}
	}
}

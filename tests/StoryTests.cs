/*
 * Plays the story side of the game: the prologue, the tutorial, heroine day and night talks,
 * quests, potions, endings and illustrations. The helpers write a save straight through User,
 * start the game and walk into a town or an ending. Next then taps through the text until a
 * choice, picture or popup needs input. Expected texts are read from the same xml files the game
 * uses, through XmlParser, so the tests follow the data rather than fixed strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StoryTests : GameTest
	{
		const string NAME_INPUT = "Base/mNameInput/mNameInputBg/mInputName";

		/// <summary>A saved game past the tutorial, in the town on that day and time, the check-in done.</summary>
		void InTown(int day = 0, int process = 0, int town = 0)
		{
			User.initUserData();
			User.setNickname("용사");
			User.setPrologue(true);
			User.setTutorial(true);
			// Setting today's date as the last play date keeps the daily check-in popup from
			// appearing on the world map.
			User.setLastPlayDate(DateTime.Today.ToString("yyyy-MM-dd"));
			if (town > 0) {
				User.initTown(town);
			}
			// Each addPlayDay moves the save one day forward, so day N means N calls.
			for (int i = 0; i < day; i++) {
				User.addPlayDay();
			}
			User.setPlayProcess(process);
			Start();
			// The download popup shown on entering a town is closed so that the town buttons take
			// clicks.
			Run("click Main onStart", "click WorldMap OnPressTown WorldMap/mBtnTowns/" + town, "click Town/mPopupDownload onClose");
		}

		/// <summary>
		/// The heroine index is the index of the button under Town/mButtons.
		/// </summary>
		string TalkTo(int heroine) { return Run("click Town onClick Town/mButtons/" + heroine); }

		/// <summary>Taps the text box until the talk ends or shows a choice, a picture or a popup; what was printed.</summary>
		string Next()
		{
			string printed = "";
			string[] stops = { "Talk/mChoiceBg", "Talk/mLayoutEndingChoice", "Talk/mLayoutEndingStar", "Talk/mIllustBg" };
			// Taps stop at 40 so that a talk that never reaches a stop cannot loop forever. They
			// also stop once the Talk scene is gone.
			for (int i = 0; i < 40 && GameObject.Find("Talk") != null && !stops.Any(Active); i++) {
				printed += Run("click Talk onNext");
			}
			return printed;
		}

		/// <summary>
		/// Returns the first row of the given type in the talk file. First throws if the file has
		/// no such row.
		/// </summary>
		static TalkData Row(string file, int type) { return XmlParser.Read<TalkData>("xml/" + file).First(r => r.type == type); }

		[Fact]
		public void PrologueThenTutorialEndOnTheWorldMap()
		{
			Start();
			Run("click Main onStart", "type " + NAME_INPUT + " 용사", "click Base onNameInputOk");
			string shown = "";
			// The show output of every step is kept, so the test can check that the nickname
			// replaced the @#@ placeholder and that the talk music started exactly once.
			for (int i = 0; i < 20 && GameObject.Find("Talk") != null; i++) {
				shown += Run("show", "click Talk onNext");
			}
			Assert.Contains("mPrefebDreamMessage(Clone)/text: 용사", shown);
			Assert.DoesNotContain("@#@", shown);
			Assert.Single(shown.Split('\n'), line => line.Trim() == "[music] b_talk");
			Assert.True(User.getPrologue());
			Assert.Contains("scene: Tutorial", Run("show"));

			// Fixed tutorial sequence. The wait of 3 seconds gives timed steps time to finish
			// before the next tap.
			Run("click Tutorial onNext", "click Tutorial onNext", "click Tutorial onTown", "click Tutorial onNext", "click Tutorial onNext", "wait 3", "click Tutorial onNext");
			Run("click Tutorial onInventory Tutorial/mTutorial2/mBtnInventory", "click Tutorial onNext");
			// The inventory step grants 300 gold through MENT_GIVE_GOLD.
			Assert.Contains(string.Format(Strings.MENT_GIVE_GOLD, 300), Text("Base/mPopupBoxOk/mLabelText"));
			Run("click Base/mPopupBoxOk onCancel", "click Tutorial onNext");
			// The first equipment row is disabled during the tutorial, and only the second row's
			// item can be bought.
			Assert.Contains("can't be pressed", Run("click Tutorial/mTutorial3/mEquipBuyItems/0 onEquipItemBuy Tutorial/mTutorial3/mEquipBuyItems/0/mButton"));
			Run("click Tutorial/mTutorial3/mEquipBuyItems/1 onEquipItemBuy Tutorial/mTutorial3/mEquipBuyItems/1/mButton", "click Tutorial/mTutorial3/mPopupItemBuy onBuy", "wait 3", "click Tutorial onNext", "click Tutorial onNext");
			Assert.True(User.getTutorial());
			Assert.Equal(0, User.getEquipItem(1));
			Assert.Contains("scene: WorldMap < Main", Run("show"));
		}

		[Fact]
		public void DayTalkChoiceAddsLoveAndAdvancesOnce()
		{
			InTown();
			TalkTo(0);
			Next();
			// Picking choice sprite 1 selects the row's second branch. The next text is the row
			// tagged select2_tag, love rises by select2_point, and the day and play process both
			// become 1.
			TalkData choice = Row("girl1_day1", Integers.XML_TYPE_CHOICE);
			Run("click Talk onChoice Talk/mChoiceBg/mChoiceSprites/1");
			Assert.Equal(XmlParser.Read<TalkData>("xml/girl1_day1").First(r => r.tag == choice.select2_tag).message, Text("Talk/mTalkTextBox/labelText"));
			Next();
			Assert.Equal(choice.select2_point, User.getHeroinLove(0));
			Assert.Equal(1, User.getHeroinDayProcess(0));
			Assert.Equal(1, User.getPlayProcess());

			// A second talk in the same phase shows the day-return text and must not advance
			// either process again.
			TalkTo(0);
			Assert.Equal(XmlParser.Read<TalkData>("xml/heroin_day_return")[0].message, Text("Talk/mTalkTextBox/labelText"));
			Next();
			Assert.Equal(1, User.getHeroinDayProcess(0));
			Assert.Equal(1, User.getPlayProcess());
		}

		[Fact]
		public void NightDateOfferPaymentAndReturn()
		{
			// Process 3 puts the town at night. The first night date costs 0. Paying raises night
			// process to 1 and love to HEROIN_NIGHT_LOVE, and the play day to 1.
			InTown(0, 3);
			TalkTo(0);
			Assert.Equal("0", Text("Talk/mLayoutNightDate/mLabelGold"));
			Run("click Talk/mLayoutNightDate onBuy");
			Assert.Equal(XmlParser.Read<TalkData>("xml/girl1_night1")[1].message, Text("Talk/mTalkTextBox/labelText"));
			Next();
			Assert.Equal(1, User.getHeroinNightProcess(0));
			Assert.Equal(Integers.HEROIN_NIGHT_LOVE, User.getHeroinLove(0));
			Assert.Equal(1, User.getPlayDay());

			// Heroine 1 is set to night process 3 with all gold spent, so the price shown is
			// GOLD_NIGHT_DATE[0] and the buy is refused with MENT_LOW_GOLD.
			User.setPlayProcess(3);
			User.addHeroinNightProcess(1);
			User.addHeroinNightProcess(1);
			User.addHeroinNightProcess(1);
			User.minusGold(User.getGold());
			Run("click Town/mTopBar onBack", "click WorldMap OnPressTown WorldMap/mBtnTowns/0");
			TalkTo(1);
			Assert.Equal(Integers.GOLD_NIGHT_DATE[0].ToString(), Text("Talk/mLayoutNightDate/mLabelGold"));
			Run("click Talk/mLayoutNightDate onBuy");
			Assert.Equal(Strings.MENT_LOW_GOLD, Text("Base/mPopupBoxOkCancel/mLabelText"));
			Run("click Base/mPopupBoxOkCancel onCancel", "click Talk/mLayoutNightDate onCancel");
			Assert.Equal(Strings.MENT_NIGHT_DATE_EXIT, Text("Base/mPopupBoxOkCancel/mLabelText"));
			// Leaving through the exit prompt keeps the night process at 3.
			Run("click Base/mPopupBoxOkCancel onOK");
			Assert.Equal(3, User.getHeroinNightProcess(1));

			// Four more steps bring heroine 1 to night process 7, where talking shows the second
			// row of the night-return file.
			for (int i = 0; i < 4; i++) {
				User.addHeroinNightProcess(1);
			}
			TalkTo(1);
			Assert.Equal(XmlParser.Read<TalkData>("xml/heroin_night_return")[1].message, Text("Talk/mTalkTextBox/labelText"));
		}

		[Fact]
		public void QuestIsAcceptedThenDoneWithItsItem()
		{
			InTown(1);
			// Uses the first quest in the list so the test follows whatever the quest data
			// defines.
			Quest quest = (Quest)SingletonTemplete<QuestManager>.Instance.questsForList[0];
			TalkTo(quest.chIndex);
			// Declining shows the quest_fail text and keeps the quest at 0. Accepting moves it to
			// 1.
			Run("click Talk onNext", "click Talk onQuestCancel");
			Assert.Equal(XmlParser.Read<TalkData>("xml/quest_fail")[0].message, Text("Talk/mTalkTextBox/labelText"));
			Next();
			Assert.Equal(0, User.getQuestProcess(0));
			TalkTo(quest.chIndex);
			Run("click Talk onNext", "click Talk onQuestJoin");
			Assert.Equal(1, User.getQuestProcess(0));

			// Days are advanced from startDay to endDay so that the quest can be turned in.
			for (int day = quest.startDay; day < quest.endDay; day++) {
				User.addPlayDay();
			}
			Run("click Town/mTopBar onBack", "click WorldMap OnPressTown WorldMap/mBtnTowns/0", "click Town/mPopupDownload onClose");
			TalkTo(quest.chIndex);
			Run("click Talk onQuestOK");
			// The quest's itemIndex counts from 1, while questInfos and the quest item buy list
			// count from 0, hence the -1.
			QuestItem item = (QuestItem)SingletonTemplete<ItemManager>.Instance.questInfos[quest.itemIndex - 1];
			Assert.Equal(string.Format(Strings.MENT_QUEST_ITEM_NOT_HAVE, item.name), Text("Base/mPopupBoxOk/mLabelText"));
			Run("click Base/mPopupBoxOk onCancel", "click Talk/mQuestEndTextBox onShop");
			Assert.Contains("scene: Shop < Talk", Run("show"));
			User.addQuestItemBuy(quest.itemIndex - 1);
			Run("click Shop/mTopBar onBack", "click Talk onQuestOK");
			// Turning in with the item sets the quest to 2, sets the heroine's love to
			// HEROIN_QUEST_LOVE and starts the quest's story file.
			Assert.Equal(2, User.getQuestProcess(0));
			Assert.Equal(Integers.HEROIN_QUEST_LOVE, User.getHeroinLove(quest.chIndex));
			Assert.Equal(XmlParser.Read<TalkData>("xml/" + quest.storyXml)[0].message, Text("Talk/mTalkTextBox/labelText"));
		}

		[Fact]
		public void PotionHighlightsTheBestChoice()
		{
			InTown();
			TalkTo(0);
			Next();
			// The potion cannot be bought from the starting gold. After exactly GOLD_POTION is
			// added, the buy brings gold back to 1000.
			Run("click Talk onPotion", "click Talk/mLayoutPotionBuy/mLayouts/0 onBuy");
			Assert.Equal(Strings.MENT_LOW_GOLD, Text("Base/mPopupBoxOk/mLabelText"));
			Run("click Base/mPopupBoxOk onCancel");
			User.addGold(Integers.GOLD_POTION);
			Run("click Talk/mLayoutPotionBuy/mLayouts/0 onBuy");
			Assert.True(User.isBuyPotion(0));
			Assert.Equal(1000, User.getGold());
			// The bought potion marks the best choice with a ping-pong alpha tween, and the other
			// choice gets no tween.
			TweenAlpha highlight = Get<TweenAlpha>("Talk/mChoiceBg/mChoiceSprites/0");
			Assert.Equal(UITweener.Style.PingPong, highlight.style);
			Assert.Null(Get<TweenAlpha>("Talk/mChoiceBg/mChoiceSprites/1"));
		}

		[Fact]
		public void SkipAdvancesOnceAndBackAsksFirst()
		{
			InTown();
			TalkTo(1);
			// Back from a talk asks MENT_TALK_EXIT. Confirming returns to the town with day
			// process still 0.
			Run("click Talk/mTopBar onBack");
			Assert.Equal(Strings.MENT_TALK_EXIT, Text("Base/mPopupBoxOkCancel/mLabelText"));
			Run("click Base/mPopupBoxOkCancel onOK");
			Assert.Contains("scene: Town", Run("show"));
			Assert.Equal(0, User.getHeroinDayProcess(1));
			TalkTo(1);
			// The device back key raises the same prompt. Skip then advances day and play process
			// by exactly one.
			Run("back");
			Assert.Equal(Strings.MENT_TALK_EXIT, Text("Base/mPopupBoxOkCancel/mLabelText"));
			Run("click Base/mPopupBoxOkCancel onCancel", "click Talk onSkip");
			Assert.Equal(1, User.getHeroinDayProcess(1));
			Assert.Equal(1, User.getPlayProcess());
		}
	
		/// <summary>A saved game whose town's boss is cleared, with equipment of that level.</summary>
		void SaveAtEnding(int town, int equipLevel)
		{
			User.initUserData();
			User.setNickname("용사");
			User.setPrologue(true);
			User.setTutorial(true);
			User.setLastPlayDate(DateTime.Today.ToString("yyyy-MM-dd"));
			User.initTown(town);
			// The boss being cleared is what sends the town's entry into the ending talk. All six
			// equipment categories get the same level.
			User.setClearBoss(true);
			for (int category = 0; category < 6; category++) {
				User.setEquipItem(category, equipLevel);
			}
		}

		/// <summary>The world map's town leads to the ending talk, up to the heroine choice.</summary>
		void ToEnding(int town)
		{
			Start();
			Run("click Main onStart", "click WorldMap OnPressTown WorldMap/mBtnTowns/" + town);
			// Next stops at the ending choice layout, so the caller can pick a heroine.
			Next();
		}

		[Fact]
		public void HappyEndingEarnsAStarAndOpensTheNextTown()
		{
			SaveAtEnding(0, 0);
			// Love equal to HEROIN_NEED_LOVE[0] unlocks heroine 0's ending button and shows its
			// particle, while heroine 1 stays locked.
			User.addHeroinLove(0, Integers.HEROIN_NEED_LOVE[0]);
			ToEnding(0);
			Assert.True(Active("Talk/mLayoutEndingChoice/particles/0"));
			Assert.False(Active("Talk/mLayoutEndingChoice/buttonLocks/0"));
			Assert.True(Active("Talk/mLayoutEndingChoice/buttonLocks/1"));
			Run("click Talk onEndingSelect Talk/mLayoutEndingChoice/buttons/0");
			Next();
			// The happy ending unlocks the first illustration. Closing the star popup records the
			// ending, opens town 1 and makes it the play town.
			Assert.True(User.getIsOpenIllust(Strings.IMAGES_ILLUST[0]));
			Run("click Talk onIllustSkip Talk/mIllustBg");
			Next();
			Run("click Talk/mLayoutEndingStar onClose");
			Assert.True(User.getEnding(0, UserInfoManager.ENDING_HAPPY));
			Assert.True(User.getIsOpenTown(1));
			Assert.Equal(1, User.getPlayTown());
			// Back on Main, the wait lets the town-clear message appear with the nickname in place
			// of @#@. Showing it clears the first-clear flag.
			Run("click WorldMap/mTopBar onBack", "click Main onStart", "wait 1");
			Assert.Equal(XmlParser.Read<TalkData>("xml/town_clear1")[0].message.Replace("@#@", "용사"), Text("Base/heroMentLayout/mTextBoxLayout/labelText"));
			Assert.False(User.getFirstTownClear(0));
		}

		[Fact]
		public void WithoutCharmOnlyTheSoloEndingIsLeft()
		{
			// With equipment level -1 only the solo ending button is offered. It plays the stage 2
			// failure talk, opens town 2 and counts no happy ending.
			SaveAtEnding(1, -1);
			ToEnding(1);
			Assert.True(Active("Talk/mLayoutEndingChoice/btnSoloEnding"));
			Run("click Talk onSoloEndingSelect");
			Assert.Equal(XmlParser.Read<TalkData>("xml/stage2_ending_fail")[0].message.Replace("@#@", "용사"), Text("Talk/mTalkTextBox/labelText"));
			Next();
			Assert.Contains("scene: WorldMap", Run("show"));
			Assert.True(User.getIsOpenTown(2));
			Assert.Equal(0, User.getHappyEndingCount());
		}

		[Fact]
		public void FinalEndingByHappyCountWithShareRewardAndMessage()
		{
			// Two happy endings recorded earlier plus this one select final ending 1 and show the
			// share button.
			SaveAtEnding(2, 4);
			User.addManEnding(0, UserInfoManager.ENDING_HAPPY);
			User.addManEnding(3, UserInfoManager.ENDING_HAPPY);
			ToEnding(2);
			Run("click Talk onEndingSelect Talk/mLayoutEndingChoice/buttons/0");
			Next();
			Assert.True(User.getIsOpenEnding(1));
			Assert.True(Active("Talk/mIllustBg/mBtnKas"));
			Assert.Contains("[android] sendKakaoStoryImg(", Run("click Talk onKas"));
			// The share callback hides the button and pays 300 gold, making 1300 from the 1000 the
			// save starts with.
			Run("click FenrivikPlugin onKaKaoStoryLinkImg done");
			Assert.False(Active("Talk/mIllustBg/mBtnKas"));
			Assert.Equal(1300, User.getGold());
			// Closing the illustration returns to Main with the MENT_ENDING[1] popup and resets
			// the play town to 0.
			Run("click Talk onIllustSkip Talk/mIllustBg", "wait 1");
			Assert.Contains("scene: Main", Run("show"));
			Assert.Equal(Strings.MENT_ENDING[1], Text("Base/mPopupBoxOk/mLabelText"));
			Assert.Equal(0, User.getPlayTown());
		}

		[Fact]
		public void IllustrationIsSeenAndClosesOnlyAfterItsFade()
		{
			// Day 8 with day process 7 for heroine 0 makes the next tap open her illustration.
			InTown(8);
			for (int i = 0; i < 7; i++) {
				User.addHeroinDayProcess(0);
			}
			TalkTo(0);
			Run("click Talk onNext");
			Assert.True(User.getIsOpenIllust("illust_girl1"));
			// At half alpha the fade is still running, so skip is ignored. Only at full alpha does
			// the illustration close.
			Get<UI2DSprite>("Talk/mIllustBg/mSpriteIllust").alpha = 0.5f;
			Run("click Talk onIllustSkip Talk/mIllustBg");
			Assert.True(Active("Talk/mIllustBg"));
			Get<UI2DSprite>("Talk/mIllustBg/mSpriteIllust").alpha = 1f;
			Run("click Talk onIllustSkip Talk/mIllustBg");
			Assert.False(Active("Talk/mIllustBg"));
			// Saving writes exactly one screenshot file under mSave/MyScreenshots.
			Assert.Contains("저장되었습니다.)", Run("click Talk onSave"));
			Assert.Single(System.IO.Directory.GetFiles(System.IO.Path.Combine(mSave, "MyScreenshots")));
		}
	}
}

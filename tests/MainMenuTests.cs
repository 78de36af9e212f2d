/*
 * Checks the start-up path through the scripted host. Each test builds the scene with Start, or
 * loads Base through mPlayer, and drives it with Run command strings such as click, type, back and
 * show. It then asserts on the returned log, UI label text and the saved User values. All tests
 * share the GameTest player and save, so values written in one step of a test, such as gold or the
 * sound switch, carry into the next Start.
 */
using System;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MainMenuTests : GameTest
	{
		/// <summary>
		/// Path of the nickname text field, used as the target of the host's type command.
		/// </summary>
		const string NAME_INPUT = "Base/mNameInput/mNameInputBg/mInputName";

		[Fact]
		public void StartShowsIntroThenMainMenuWithData()
		{
			// The billing date must be set before Base loads, because the test later expects
			// toDayDate to be this date formatted as yyyy-MM-dd.
			BillingServer.Date = new DateTime(2024, 3, 1);
			mPlayer.Load("Base");
			mPlayer.Settle();
			Assert.Contains("button Base/mIntro", Run("show"));
			// Run executes its commands in order and returns their combined output, so the show
			// output reflects the screen after the intro click.
			string screen = Run("click Base onClickIntro Base/mIntro", "show");
			Assert.Contains("scene: Main", screen);
			Assert.Equal("1000", Text("Main/mGold"));
			Assert.Null(Player.Find("Base/mIntro"));
			Assert.Equal(3, SingletonTemplete<QuestManager>.Instance.mQuests.Count);
			Assert.NotEmpty(SingletonTemplete<ItemManager>.Instance.questInfos);
			Assert.Equal("2024-03-01", Base.instance.toDayDate);
		}

		[Fact]
		public void NicknameIsAskedRefusedWhenEmptyAndSaved()
		{
			Start();
			Run("click Main onStart");
			Assert.True(Active("Base/mNameInput"));
			// OK with the field still empty must raise the error popup and leave the name input
			// open.
			Run("click Base onNameInputOk");
			Assert.Equal(Strings.MENT_NICKNAME_INPUT_ERROR, Text("Base/mPopupBoxOk/mLabelText"));
			Assert.True(Active("Base/mNameInput"));
			// The error popup is dismissed before the name is typed and OK is pressed again.
			Run("click Base/mPopupBoxOk onCancel", "type " + NAME_INPUT + " 용사", "click Base onNameInputOk");
			Assert.Equal("용사", User.getNickname());
			Assert.Contains("scene: Talk < Main", Run("show"));
		}

		[Fact]
		public void SettingsSoundNicknameAndTerms()
		{
			Start();
			Run("click Main onOption");
			Assert.Equal("b_main", AudioController.sMusic.mID);
			Run("click Main/mSetting onSoundOnOff");
			// Turning sound off stops the music and swaps the button sprite, and a second press
			// restores both, so the switch is a toggle.
			Assert.Null(AudioController.GetCurrentMusic());
			Assert.Equal("btn_p2_sound_off", Get<UIButton>("Main/mSetting/mBtnSound").normalSprite);
			Run("click Main/mSetting onSoundOnOff");
			Assert.Equal("b_main", AudioController.sMusic.mID);
			Assert.Equal("btn_p2_sound_on", Get<UIButton>("Main/mSetting/mBtnSound").normalSprite);

			Run("type Main/mSetting/mLabelName 기사", "click Main/mSetting onNameChange");
			Assert.Equal("기사", User.getNickname());
			Assert.Equal(string.Format(Strings.MENT_NICKNAME_CHANGE, "기사"), Text("Base/mPopupBoxOk/mLabelText"));
			// The terms handler OnXxx is expected to open a page through the host's url command
			// once the name-change popup is closed.
			Assert.Contains("[url] http://provision.example/", Run("click Base/mPopupBoxOk onCancel", "click Main/mSetting OnXxx"));
		}

		[Fact]
		public void BackClosesTheTopPopupThenExitsAtTheMainMenu()
		{
			Start();
			Run("click Main onOption", "click Main/mSetting onNameChange");
			// Back closes only the topmost layer: first the popup, then the settings panel, and
			// only at the bare main menu is the device back call logged.
			Run("back");
			Assert.False(Active("Base/mPopupBoxOk"));
			Assert.True(Active("Main/mSetting"));
			Assert.DoesNotContain("backPressed", Run("back"));
			Assert.False(Active("Main/mSetting"));
			Assert.Contains("[android] backPressed()", Run("back"));
			Assert.True(Active("Main"));
		}

		[Fact]
		public void ProgressAndSoundSettingSurviveARestart()
		{
			Start();
			User.setNickname("용사");
			User.addGold(500);
			Run("click Main onOption", "click Main/mSetting onSoundOnOff");
			// The second Start reloads saved data, so gold must read 1000 + 500 = 1500, with the
			// nickname and the muted music kept.
			Start();
			Assert.Equal("1500", Text("Main/mGold"));
			Assert.Equal("용사", User.getNickname());
			Assert.Null(AudioController.GetCurrentMusic());
		}
	}
}

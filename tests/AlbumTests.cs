/*
 * Scenario tests drive the running game through text commands and then read user data, the screen
 * dump and widget state. The album test unlocks some illustrations and an ending, then checks that
 * locked entries stay blank and that replaying an ending pushes a Talk scene. It also checks that
 * the Talk scene returns to the album. The download test covers refused repeat taps, the back
 * button that needs two presses, and a bundle that is already loaded. The coupon and gold-event
 * tests check that each reward is paid once and stays spent after a restart.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class AlbumTests : GameTest
	{
		/// <summary>
		/// Path prefix of the illustration buttons; the button index is appended, so "…/1" is the
		/// second illustration.
		/// </summary>
		const string ILLUST = "IllustEnding/illust/list_illust/object_Illust_Button/";
		const string VIEW = "IllustEnding/Illust_Object";
		/// <summary>
		/// Gold-event buttons 0 to 4 share this prefix, and the index picks the reward.
		/// </summary>
		const string EVENT = "Main/mGoldEvent/mButtons/";

		[Fact]
		public void AlbumShowsSeenIllustrationsAndReplaysEndings()
		{
			// Unlock state is written before Start so the album reads it when the scene builds;
			// only illustrations 1 and 2 and ending 2 are open.
			User.setIsOpenIllust(Strings.IMAGES_ILLUST[1], true);
			User.setIsOpenIllust(Strings.IMAGES_ILLUST[2], true);
			User.setIsOpenEnding(2, true);
			Start();
			string screen = Run("click Main onAlbum", "show");
			Assert.Contains("object_Illust_Button/1: btn_illust_girl2", screen);
			// A locked slot prints its path with no sprite name, which is why the newline follows
			// directly after the index.
			Assert.Contains("object_Illust_Button/0\n", screen);

			// Tapping a locked slot must not open the full-size view.
			Run("click IllustEnding OnClick " + ILLUST + "0");
			Assert.False(Active(VIEW));
			Run("click IllustEnding OnClick " + ILLUST + "1");
			Assert.Equal("illust_girl2", Get<UI2DSprite>(VIEW + "/Illust_Sprite").sprite2D.name);
			Run("click IllustEnding onClickIllustInBtnBack " + VIEW);
			Assert.False(Active(VIEW));

			// Switching to the ending tab shows ending 2 as unlocked and ending slot 1 as locked,
			// by the same blank-name rule.
			screen = Run("click IllustEnding onClickIllust IllustEnding/btn_ending", "show");
			Assert.Contains("object_Ending_Button/2: btn_p16_ending3", screen);
			Assert.Contains("object_Ending_Button/1\n", screen);

			// Saving the shown picture reports success and leaves exactly one file in the
			// screenshot folder under the save directory.
			Assert.Contains("저장되었습니다", Run("click IllustEnding onIllustSave"));
			Assert.Single(Directory.GetFiles(Path.Combine(mSave, "MyScreenshots")));

			// The click on locked ending 1 comes first and has no effect; ending 2 then pushes
			// Talk on top of the album with the third final-ending script.
			Run("click IllustEnding onClickEndingButton IllustEnding/ending/object_Ending_Button/1", "click IllustEnding onClickEndingButton IllustEnding/ending/object_Ending_Button/2");
			Assert.Contains("scene: Talk < IllustEnding < Main", Run("show"));
			Assert.Equal("xml/ending_final3", ((TalkObject)SingletonTemplete<SceneData>.Instance.getValue(Strings.KEY_OBJECT)).filePath);

			// Skipping the talk pops back to the album, and the illustration tab still works
			// there, showing the third girl art for slot 2.
			Run("click Talk onSkip", "click IllustEnding onClickIllust IllustEnding/btn_illust", "click IllustEnding OnClick " + ILLUST + "2");
			Assert.Contains("scene: IllustEnding < Main", Run("show"));
			Assert.Equal("illust_girl3", Get<UI2DSprite>(VIEW + "/Illust_Sprite").sprite2D.name);
		}

		/// <summary>
		/// The OnClick is sent straight to the button so the download starts outside the command
		/// runner; the runner's own click right after it is then refused while the download is
		/// busy.
		/// </summary>
		[Fact]
		public void IllustrationTapWaitsForDownloadAndBackForFade()
		{
			User.setIsOpenIllust(Strings.IMAGES_ILLUST[1], true);
			Start();
			Run("click Main onAlbum");
			Player.Find(ILLUST + "1").SendMessage("OnClick");
			Assert.Contains("can't be pressed now", Run("click IllustEnding OnClick " + ILLUST + "1"));

			// Switching tabs resets the album, after which a fresh tap is given eight frames to
			// load and open the view.
			Run("click IllustEnding onClickIllust IllustEnding/btn_illust");
			Player.Find(ILLUST + "1").SendMessage("OnClick");
			mPlayer.Frames(8);
			Assert.True(Active(VIEW));
			// The first back press comes while the view is still fading and leaves it open; only
			// the second press closes it.
			Run("click IllustEnding onClickIllustInBtnBack " + VIEW);
			Assert.True(Active(VIEW));
			Run("click IllustEnding onClickIllustInBtnBack " + VIEW);
			Assert.False(Active(VIEW));

			// A bundle already loaded completes at once, like one just downloaded.
			int completed = 0;
			// The callback counts completions, so a count of exactly 1 shows it fired once for the
			// request.
			AssetBundleManager bundles = SingletonTemplete<AssetBundleManager>.Instance;
			bundles.downloadComplete = () => completed++;
			// Illustration 1 was already fetched above, so draining the coroutine by hand must
			// finish without waiting on any download.
			IEnumerator request = bundles.assetBundleRequest("http://assets.example/Dungeon/Android/" + Strings.IMAGES_ILLUST[1], 2);
			while (request.MoveNext()) {
			}
			Assert.Equal(1, completed);
		}

		[Fact]
		public void CouponGivesGoldItemsAndBonusOncePerUser()
		{
			Start();
			CouponServer.Coupons.Add("WELCOME");
			Run("click Main onCoupon");
			// Opening the coupon popup already assigns the coupon user id before any code is
			// entered.
			Assert.Equal("standin_user_1", User.getCouponUserId());

			// Start gold is 1000, so 6000 means the coupon adds 5000; it also buys quest items 0,
			// 2 and 4 once each.
			Run("type Main/mCoupon/mLabelCoupon WELCOME", "click Main/mCoupon onCouponUse");
			Assert.Equal(6000, User.getGold());
			Assert.Equal(new[] { 1, 0, 1, 0, 1 }, new[] { 0, 1, 2, 3, 4 }.Select(User.getQuestItemBuy));
			Assert.False(Active("Main/mCoupon"));
			Assert.True(Active("Main/mBonus"));

			// The same code entered again is refused with the already-used message and pays
			// nothing more.
			Run("click Main/mBonus onClose", "click Main onCoupon", "type Main/mCoupon/mLabelCoupon WELCOME", "click Main/mCoupon onCouponUse");
			Assert.Equal("이미 사용한 쿠폰입니다.", Text("Base/mPopupBoxOk/mLabelText"));
			// An unknown code gets the not-found message, and gold and the coupon id stay
			// unchanged.
			Run("click Base/mPopupBoxOk onCancel", "type Main/mCoupon/mLabelCoupon NOPE", "click Main/mCoupon onCouponUse");
			Assert.Equal("존재하지 않는 쿠폰 번호입니다.", Text("Base/mPopupBoxOk/mLabelText"));
			Assert.Equal(6000, User.getGold());
			Assert.Equal("standin_user_1", User.getCouponUserId());
			// After a failed code the coupon popup stays open, and closing it must not show the
			// bonus popup.
			Assert.True(Active("Main/mCoupon"));
			Run("click Base/mPopupBoxOk onCancel", "click Main/mCoupon onClose");
			Assert.False(Active("Main/mBonus"));
		}

		[Fact]
		public void GoldEventPaysEachRewardOnce()
		{
			Start();
			// All five event buttons advertise 500 gold each.
			Assert.Equal(5, Run("click Main onEvent", "show").Split("/mLabelGold: 500").Length - 1);

			// The three link buttons open a page and pay at once: 1000 + 3 × 500 = 2500.
			Assert.Contains("[url] https://story.kakao.com", Run("click " + EVENT + "2 onPressButton"));
			Assert.Contains("[url] https://www.facebook.com", Run("click " + EVENT + "3 onPressButton"));
			Assert.Contains("[url] https://twitter.com", Run("click " + EVENT + "4 onPressButton"));
			Assert.Equal(2500, User.getGold());

			// The tweet button only sends the request; gold rises to 3000 when the success
			// callback arrives.
			Assert.Contains("sendTwitter", Run("click " + EVENT + "0 onPressButton"));
			Assert.Equal(2500, User.getGold());
			Run("click FenrivikPlugin twitterSendSucceed done");
			Assert.Equal(3000, User.getGold());
			Assert.Contains("[fb] Feed", Run("click " + EVENT + "1 onPressButton"));
			Assert.Equal("3500", Text("Main/mGold"));

			// After a restart, every paid button loads as off with its enabled marker shown, so
			// the rewards are remembered in saved data.
			Start();
			string screen = Run("click Main onEvent", "show");
			for (int i = 0; i < 5; i++) {
				Assert.Contains("button " + EVENT + i + " (off)", screen);
				Assert.True(Active("Main/mGoldEvent/mSpriteEnable/" + i));
			}
			// A paid button refuses the press, and gold stays at 3500.
			Assert.Contains("can't be pressed now", Run("click " + EVENT + "2 onPressButton"));
			Assert.Equal(3500, User.getGold());
		}
	}
}

using Host;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Tests
{
	public class ShopAdTests : GameTest
	{
		[Fact]
		public void GoldShopListsProductsRefusesUnpaidAndOffersFreeChargeOnClose()
		{
			Start();
			string shown = Run("click Main onGold", "show");
			// Each product row shows its price, its gold amount and its bonus. Only the largest
			// row carries the ad-removal note.
			Assert.Contains("Base/mGoldPopup/mButtons/0/mLabelGold: ₩5,000", shown);
			Assert.Contains("Base/mGoldPopup/mLabelGolds/1: [ffffff]100,000G\\n[ff5555]+ Bonus 10,000G[-][-]", shown);
			Assert.Contains("Base/mGoldPopup/mLabelGolds/2: [ffffff]300,000G\\n[ff5555]+ Bonus 50,000G(광고삭제)[-][-]", shown);

			// No Approve call was made, so the store logs not paid and a failure event, gold stays
			// 1000, and the close that follows does not raise the free-charge prompt.
			string bought = Run("click Base/mGoldPopup onGoldBuy Base/mGoldPopup/mButtons/1", "click Base/mGoldPopup onClose");
			Assert.Contains("[iab] purchaseProduct(gold_10000): not paid", bought);
			Assert.Contains("[error] [GoogleIAB:결재실패] purchaseFailedEvent", bought);
			Assert.Equal(1000, User.getGold());
			Assert.False(Active("Base/mPopupBoxOkCancel"));
			// Base has no purchaseSucceededEvent handler, so a success event sent to it directly
			// credits nothing.
			Assert.Contains("[host] no purchaseSucceededEvent on Base", Run("click Base purchaseSucceededEvent gold_30000"));
			Assert.Equal(1000, User.getGold());

			// A plain open and close with no failed purchase in between does ask to move to the
			// free-charge list.
			Run("click Main onGold", "click Base/mGoldPopup onClose");
			Assert.Equal("추천 앱을 받고, \n무료로 골드를 충전하세요! \n무료충전소로 이동 할까요?", Text("Base/mPopupBoxOkCancel/mLabelText"));
			Assert.Contains("[tnk] showAdList(무료충전소)", Run("click Base/mPopupBoxOkCancel onOK"));
		}

		[Fact]
		public void ApprovedPurchaseIsVerifiedCreditedConsumedAndTheLargestRemovesAds()
		{
			Start();
			// Approve makes the next purchase of that product succeed. gold_5000 credits 55000
			// (1000 + 55000), shows a toast and consumes the order. It does not turn off ads.
			GoogleIAB.Approve("gold_5000");
			string small = Run("click Main onGold", "click Base/mGoldPopup onGoldBuy Base/mGoldPopup/mButtons/0");
			Assert.Equal(1000 + 55000, User.getGold());
			Assert.Contains("[android] showSimpleToast(55000 골드를 받았습니다!)", small);
			Assert.Contains("[iab] consumeProduct(gold_5000): standin.order.1", small);
			Assert.DoesNotContain("purchasedAdFree", small);

			// The largest product adds 350000 to the 56000 already held. It also queries the
			// inventory, and only this product switches to ad-free and sets both banner flags to
			// 1.
			GoogleIAB.Approve("gold_30000");
			string large = Run("click Base/mGoldPopup onGoldBuy Base/mGoldPopup/mButtons/2");
			Assert.Equal(56000 + 350000, User.getGold());
			Assert.Contains("[iab] queryInventory(): 1 owned", large);
			Assert.Contains("[android] purchasedAdFree()\n[android] setBannerAdVisible(1)\n[android] setbottomAdVisible(1)", large.Replace("\r", ""));
		}

		[Fact]
		public void FreeChargeOpensOfferwallsAndCreditsVideoAndRewardsOnce()
		{
			Start();
			// Each of the first three free-charge buttons opens a different offerwall, and the
			// test checks all three log lines.
			string opened = Run("click Main onEvent", "click Main/mGoldEvent onGoldFree1", "click Main/mGoldEvent onGoldFree2", "click Main/mGoldEvent onGoldFree3");
			Assert.Contains("[tnk] showAdList(무료충전소)", opened);
			Assert.Contains("[igaworks] Adpopcorn.openOfferwall()", opened);
			Assert.Contains("[tapjoy] ShowOffers()", opened);

			// One available video lets a single play complete. It pays 300 gold (1000 + 300 =
			// 1300) and raises the daily video counter to 1.
			Advertisement.Videos = 1;
			Run("click Main/mGoldEvent onGoldFree4");
			Assert.Equal(1300, User.getGold());
			Assert.Equal(1, User.getUnityAdCount());
			Assert.Equal("300 골드를 받았습니다!", Text("Base/mPopupBoxOk/mLabelText"));

			// On resume each pending balance is credited with its own toast: 1300 + 70 + 40 + 25 =
			// 1435. A second resume must add nothing, because the balances were already spent.
			TnkAd.Plugin.Points = 70;
			TapjoyUnity.Tapjoy.Balance = 40;
			IgaworksUnityPluginAOS.AddReward(25);
			string resumed = Run("resume");
			Assert.Equal(1435, User.getGold());
			Assert.Contains("[android] showSimpleToast(70 골드를 받았습니다!)", resumed);
			Assert.Contains("[android] showSimpleToast(40 골드를 받았습니다!)", resumed);
			Assert.Contains("[android] showSimpleToast(25 골드를 받았습니다!)", resumed);
			Run("resume");
			Assert.Equal(1435, User.getGold());
			// A balance the query still reports but the purchase can no longer spend is not credited.
			Assert.Contains("seq -1", Run("click FenrivikPlugin onReturnQueryPoint 70"));
			Assert.Equal(1435, User.getGold());
		}

		[Fact]
		public void VideoStopsAfterTenADay()
		{
			Start();
			// A counter of 10 reaches the daily limit, so the popup shows MENT_UNITY_AD, no Show
			// call is logged and gold stays 1000.
			User.setUnityAdCount(10);
			Advertisement.Videos = 1;
			string log = Run("click Main onEvent", "click Main/mGoldEvent onGoldFree4");
			Assert.Equal(Strings.MENT_UNITY_AD, Text("Base/mPopupBoxOk/mLabelText"));
			Assert.DoesNotContain("[ads] Show()", log);
			Assert.Equal(1000, User.getGold());
		}

		[Fact]
		public void AdpopcornZeroOrRepeatedRewardGivesNothing()
		{
			Start();
			// A zero reward produces no toast. The same reward key delivered twice pays 50 only
			// once, so gold ends at 1050.
			IgaworksUnityPluginAOS.AddReward(0);
			Assert.DoesNotContain("골드를 받았습니다", Run("resume"));
			IgaworksUnityPluginAOS.OnGetRewardInfo("c", "n", "50", "cv", "key");
			IgaworksUnityPluginAOS.OnGetRewardInfo("c", "n", "50", "cv", "key");
			Assert.Equal(1050, User.getGold());
		}

		[Fact]
		public void PluginBridgeFollowsScreensAndDeviceCallbacks()
		{
			// Start(false) is followed by the intro click done by hand, so the banner calls made
			// on entering Main appear in this test's log.
			Start(false);
			string main = Run("click Base onClickIntro Base/mIntro");
			// Main hides both banners. Opening the gold popup shows the bottom banner, and closing
			// it from a free-charge button hides it again.
			Assert.Contains("[android] setBannerAdVisible(0)\n[android] setbottomAdVisible(0)", main.Replace("\r", ""));
			Assert.EndsWith("[android] setbottomAdVisible(1)", Run("click Main onGold").Trim());
			Assert.EndsWith("[android] setbottomAdVisible(0)", Run("click Base/mGoldPopup onGoldFree3", "click Base/mGoldPopup onClose").Trim());
			// The album shows the bottom banner and requests the front banner. The gold popup
			// opened over IllustEnding toggles the top banner instead of the bottom one.
			Assert.Contains("[android] setbottomAdVisible(1)\n[android] getFrontBannerAd()", Run("click Main onAlbum").Replace("\r", ""));
			Assert.EndsWith("[android] setBannerAdVisible(1)", Run("click IllustEnding/mTopBar onGold").Trim());
			Assert.EndsWith("[android] setBannerAdVisible(0)", Run("click Base/mGoldPopup onGoldFree3", "click Base/mGoldPopup onClose").Trim());

			// The device's review callback sets the saved review flag.
			Run("click FenrivikPlugin onReviewSended ok");
			Assert.True(User.getReview());
		}

		[Fact]
		public void ExampleScreenButtonsCallThePluginAndShowPoints()
		{
			mPlayer.Start("FenrivikExample");
			TnkAd.Plugin.Points = 70;
			IgaworksUnityPluginAOS.AddReward(25);
			// The shown old point value 95 is the 70 + 25 credited on resume. The current value
			// 125 adds the 30 returned for the Tapjoy query.
			string log = Run("resume", "click FenrivikPlugin getTapjoyPoint 30", "gui toast", "gui DoubleButtonDialogue", "click FenrivikPlugin onDoubleDialogue_OK ok", "gui 인앱결재", "show");
			Assert.Contains("[android] showSimpleToast(안녕하세요)", log);
			Assert.Contains("[android] showDoubleDialogue(하이, 안녕하세요, 확인, 취소)\n[error] 더블다이얼로그 확인", log.Replace("\r", ""));
			Assert.Contains("[iab] purchaseProduct(gold_5000): not paid", log);
			Assert.Contains("gui Old Point:95 , Current Point:125", log);
			// A failed reward-item result must leave the displayed points unchanged.
			IgaworksUnityPluginAOS.OnDidGiveRewardItemRequestResult(false, "standin_reward_1");
			Assert.Contains("gui Old Point:95 , Current Point:125", Run("show"));
		}

		[Fact]
		public void ViewportCameraFitsItsAnchorsWhileTopLeftIsActive()
		{
			mPlayer.Start("FenrivikExample");
			Camera camera = Get<Camera>("FenrivikExample/mViewport");
			// The viewport camera's rect and orthographic size are derived from its anchors in the
			// example scene.
			Assert.Equal(new Rect(0.1f, 0.5f, 0.4f, 0.25f), camera.rect);
			Assert.Equal(0.25f, camera.orthographicSize);

			// With topLeft inactive, the camera is disabled on the next update, which the 0.1
			// second wait lets happen.
			Player.Find("FenrivikExample/topLeft").SetActive(false);
			Run("wait 0.1");
			Assert.False(camera.enabled);
		}
	}
}

/*
 * Checks the game's outside services as seen through the test engine. Purchases go through
 * WindowsGate, with store answers set by WindowsStore. Sign-in and sync go through
 * PlayGamesPlatform, banners and interstitials through AdsBanner, and unlock tracking through the
 * Tapjoy calls. Each test builds its own class instance, so the constructor's wiring and the
 * progress list start fresh per test. A store answer stays unpaid unless AnswerPaid is called
 * before the purchase. The answer arrives within 0.5 s, which is why purchases are followed by
 * Engine.Wait(0.5f). Purchase results show up as GUI lines for gears and as bundle popup stages
 * for worlds.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Assets.Scripts.Menu;
using GoogleMobileAds.Api;
using GooglePlayGames;
using Host;
using Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Stage = Assets.Scripts.Behaviours.BundlePopupBehaviour.Stage;

namespace Tests
{
    /// <summary>
    /// Purchases through WindowsGate and the host's wiring, Google Play Games, ads and analytics.
    /// </summary>
    public class ServicesTests : GameTest
    {
        /// <summary>
        /// Each UpdateProgress report is stored as "levels gears achievements", so tests compare
        /// whole reports as strings.
        /// </summary>
        private readonly List<string> _progress = new List<string>();

        public ServicesTests()
        {
            // Connects the host wiring with output thrown away, and records progress reports
            // raised through WindowsGate.
            Wiring.Connect(System.IO.TextWriter.Null);
            WindowsGate.UpdateProgress += (levels, totalLevels, gears, achievements, totalAchievements) => _progress.Add(levels + " " + gears + " " + achievements);
        }

        /// <summary>
        /// Starts the menu, opens a gear offer and confirms it. "Please wait..." must show right
        /// away, before the 0.5 s wait for the store answer.
        /// </summary>
        private static void BuyGears(string button)
        {
            StartMenu();
            Click(button);
            Engine.Frame();
            Gui("Buy");
            Assert.Contains("Label: Please wait...", Engine.GuiLines);
            Engine.Wait(0.5f);
        }

        [Fact]
        public void UnpaidGearsAreNotGiven()
        {
            BuyGears("Btn_Buy10");

            // With no paid answer, no gears are added. Closing the failure message gives input
            // back.
            Assert.Contains("Label: Purchase failed. No funds were transfered.", Engine.GuiLines);
            Assert.Equal(0, SaveData.GetCurrentGears());
            Gui("Close");
            Assert.True(InputEnabled);
        }

        [Fact]
        public void PaidGearsAreAddedAndReported()
        {
            // AnswerPaid is set before StartMenu, and the cancelled first offer must not use it.
            WindowsStore.AnswerPaid();
            StartMenu();
            Click("Btn_Buy10");
            Engine.Frame();
            Assert.Contains("Label: Buy 10 gears for 0.99$?", Engine.GuiLines);
            Assert.False(InputEnabled);
            Gui("Cancel");
            BuyGears("Btn_Buy25");

            Assert.Contains("Label: Purchase successful. Have fun!", Engine.GuiLines);
            Assert.Equal(25, SaveData.GetCurrentGears());
            Assert.Equal("x25", Text("LabelCurrentGears2"));
            // A paid purchase sends exactly one progress report with 25 gears, and levels and
            // achievements at 0.
            Assert.Equal(new[] { "0 25 0" }, _progress);
            Gui("Close");
            Assert.True(InputEnabled);
        }

        [Fact]
        public void APurchaseFailingAfterItsRequestTakesTheGearsBack()
        {
            SaveData.AddGears(3);
            // The store answers paid but never completes. The 3 gears held before stay the same,
            // and no progress is reported.
            WindowsStore.AnswerPaid(completes: false);
            BuyGears("Btn_Buy10");

            Assert.Contains("Label: Purchase failed. No funds were transfered.", Engine.GuiLines);
            Assert.Equal(3, SaveData.GetCurrentGears());
            Assert.Empty(_progress);
        }

        /// <summary>
        /// Opens the worlds screen and clicks a world. The same popup object serves every world
        /// offer.
        /// </summary>
        private static BundlePopupBehaviour OfferWorld(string button)
        {
            StartMenu();
            Click("Btn_Play");
            Settle();
            Click(button);
            return GameObject.Find("BundlePopup").GetComponent<BundlePopupBehaviour>();
        }

        [Fact]
        public void UnpaidWorldShowsTheFailureThenTheOfferAgain()
        {
            var bundle = OfferWorld("Btn_Hardcore");
            Assert.True(bundle.PresentationPopup.transform.FindChild("BuyButton").gameObject.activeSelf);
            Assert.Equal("0.99$", bundle.PresentationPopup.transform.FindChild("lbPriceReal").GetComponent<Text>().text);

            bundle.OnBuyButtonClick();
            Assert.Equal("Unlock Hard core for 0.99$?", bundle.ConfirmationPopup.transform.FindChild("Description").GetComponent<Text>().text);
            bundle.OnConfirmationContinue();
            // Escape during a pending purchase does not cancel it: the stage stays pending and the
            // pending popup stays up.
            Escape();
            Assert.Equal(Stage.PurchaseBundleUsingCurrencyPending, bundle.CurrentStage);
            Assert.True(bundle.PendingPopup.activeSelf);
            Engine.Wait(0.5f);

            Assert.Equal(Stage.PurchaseBundleUsingCurrencyFailure, bundle.CurrentStage);
            Assert.Equal("Purchase failed. No funds were transfered.", bundle.ResultPopup.transform.FindChild("Description").GetComponent<Text>().text);
            // Closing the failure resets the stage to None and brings back the offer, with the
            // world still locked.
            bundle.OnResultDialogClose();
            Assert.Equal(Stage.None, bundle.CurrentStage);
            Assert.True(bundle.PresentationPopup.activeSelf);
            Assert.False(SaveData.IsWorldUnlocked(World.HardCore));
        }

        [Fact]
        public void PaidWorldIsUnlockedAndOpensWhenTheSuccessCloses()
        {
            WindowsStore.AnswerPaid();
            var bundle = OfferWorld("Btn_Blueprint");

            bundle.OnBuyButtonClick();
            bundle.OnConfirmationContinue();
            Engine.Wait(0.5f);

            Assert.Equal(Stage.PurchaseBundleUsingCurrencySuccess, bundle.CurrentStage);
            Assert.True(SaveData.IsWorldUnlocked(World.Blueprint));
            // On success the world unlocks and the pending popup closes. Closing the result then
            // opens the world's grid.
            Assert.False(bundle.PendingPopup.activeSelf);
            bundle.OnResultDialogClose();
            Settle();
            Assert.Single(Object.FindObjectsOfType<LevelGridBehaviour>());
            // Paying with money leaves the gear count at 0.
            Assert.Equal(0, SaveData.GetCurrentGears());

            // Opening another offer afterwards must not show the earlier success result.
            Escape();
            Settle();
            Click("Btn_Hardcore");
            Assert.False(bundle.ResultPopup.activeSelf);
        }

        [Fact]
        public void EachPopupTakesOnlyTheAnswerToItsOwnPurchase()
        {
            // A failed HardCore purchase comes first, so later answers can't be mistaken for its
            // answer.
            var bundle = OfferWorld("Btn_Hardcore");
            bundle.OnBuyButtonClick();
            bundle.OnConfirmationContinue();
            Engine.Wait(0.5f);
            bundle.OnResultDialogClose();
            Escape();

            WindowsStore.AnswerPaid();
            Click("Btn_Buy10");
            Engine.Frame();
            Gui("Buy");
            Engine.Wait(0.5f);
            // The paid answer to the gear offer adds 10 gears and does not unlock HardCore.
            Assert.False(SaveData.IsWorldUnlocked(World.HardCore));
            Assert.Equal(10, SaveData.GetCurrentGears());
            Gui("Close");

            // Under a paid answer that never completes, the Blueprint offer still unlocks the
            // world, and the 10 gears stay as they were.
            WindowsStore.AnswerPaid(completes: false);
            Click("Btn_Blueprint");
            bundle.OnBuyButtonClick();
            bundle.OnConfirmationContinue();
            Engine.Wait(0.5f);
            Assert.True(SaveData.IsWorldUnlocked(World.Blueprint));
            Assert.Equal(10, SaveData.GetCurrentGears());
        }

        [Fact]
        public void AndroidOffersWorldsForGearsOnlyAndTracksTheUnlock()
        {
            // On Android the offer drops the money button and price, leaving only the unlock for
            // gears.
            Engine.Platform = RuntimePlatform.Android;
            SaveData.AddGears(20);
            var bundle = OfferWorld("Btn_Hardcore");
            Assert.False(bundle.PresentationPopup.transform.FindChild("BuyButton").gameObject.activeSelf);
            Assert.False(bundle.PresentationPopup.transform.FindChild("lbPriceReal").gameObject.activeSelf);

            bundle.OnUnlockButtonClick();
            // Unlocking spends all 20 gears and records a single Tapjoy call for the unlock.
            bundle.OnConfirmationContinue();

            Assert.Equal(0, SaveData.GetCurrentGears());
            Assert.Equal(new[] { "Unlocked HardCore 1" }, TapjoyUnity.Tapjoy.Calls);
        }

        [Fact]
        public void ReturningPlayerSignsInAtStartAndSyncsBothWays()
        {
            // Prepares the remote account: one sign-in accepted, Shortcut reported as complete,
            // then signed out. Locally the player is marked as logged in before and holds Explorer
            // and a small arcade height.
            var platform = PlayGamesPlatform.Activate();
            PlayGamesPlatform.AnswerSignIn(true);
            platform.localUser.Authenticate(ok => { });
            Engine.Frame();
            platform.ReportProgress(GameGlobals.GetAchievementCode(Achievement.Shortcut), 100, ok => { });
            platform.SignOut();
            SaveData.SetLogedOnce();
            SaveData.AchievementCollected(Achievement.Explorer);
            SaveData.SetArcadeHeight(0.5f);

            // Starting the menu signs in without a click, because the player logged in before. It
            // then merges both ways: Shortcut comes in and Explorer goes out, for 2 completed.
            StartMenu();

            Assert.True(Social.localUser.authenticated);
            Assert.True(SaveData.IsAchievementCollected(Achievement.Shortcut));
            Assert.Equal(2, SaveData.CompletedAchievements);
            Assert.True(platform.GetAchievement(GameGlobals.GetAchievementCode(Achievement.Explorer)).IsUnlocked);
            // The arcade height is not sent as a score during this start-up sync.
            Assert.Empty(platform.Scores);
            var shortcut = Object.FindObjectsOfType<AchievementButtonBehaviour>().Single(b => b.Achievement == Achievement.Shortcut);
            Assert.Equal(1f, shortcut.GetComponent<SpriteRenderer>().color.a);
        }

        [Fact]
        public void HighScoreSignsInFirstThenReportsTheHeightAndShowsTheLeaderboard()
        {
            SaveData.SetArcadeHeight(250.7f);
            StartMenu();
            // The first click tries sign-in without an accepted answer. No leaderboard opens and
            // the logged-once flag stays unset.
            Click("Btn_HighScore");
            Engine.Frame();
            var platform = (PlayGamesPlatform)Social.Active;
            Assert.Empty(platform.ShownLeaderboards);
            Assert.False(SaveData.IsLogedOnce());

            PlayGamesPlatform.AnswerSignIn(true);
            Click("Btn_HighScore");
            Engine.Frame();

            Assert.True(SaveData.IsLogedOnce());
            // After an accepted sign-in the height of 250.7 is reported as 251 under the high
            // score key, and that leaderboard is shown.
            Assert.Equal(251, platform.Scores[GameGlobals.HighScoreKey]);
            Assert.Equal(new[] { GameGlobals.HighScoreKey }, platform.ShownLeaderboards);
        }

        [Fact]
        public void AchievementsSignInFirstButOpenEvenWhenRefused()
        {
            // Even when sign-in fails, the achievements screen opens (camera at 25,0), and the
            // logged-once flag stays unset.
            SaveData.AchievementCollected(Achievement.Ace);
            StartMenu();
            Click("Btn_Achievements");
            Engine.Frame();
            Settle();
            Assert.Equal(new Vector3(25, 0, -10), CameraPosition);
            Assert.False(SaveData.IsLogedOnce());

            Escape();
            Settle();
            // After an accepted sign-in, the locally held Ace is pushed to the platform.
            PlayGamesPlatform.AnswerSignIn(true);
            Click("Btn_Achievements");
            Engine.Frame();
            Settle();
            Assert.True(SaveData.IsLogedOnce());
            Assert.True(((PlayGamesPlatform)Social.Active).GetAchievement(GameGlobals.GetAchievementCode(Achievement.Ace)).IsUnlocked);
        }

        [Fact]
        public void BannerLoadsOrFailsThenShowsHidesAndGoes()
        {
            StartMenu();
            var ads = AdsBanner.Instance;
            var events = new List<string>();
            ads.OnFailedToLoad += (sender, args) => events.Add("failed");
            ads.OnLoaded += (sender, args) => events.Add("loaded");

            // The banner counts as created at once. Without ad fill, it is marked failed after one
            // frame.
            ads.CreateBanner(AdPosition.Bottom);
            Assert.True(ads.IsBannerCreated);
            Engine.Frame();
            Assert.True(ads.IsFailedToLoad);

            // Once ads can fill, a new banner loads and is shown. The listeners saw one failure
            // then one load, in that order.
            AdRequest.LetAdsFill(true);
            ads.CreateBanner(AdPosition.Top);
            Engine.Frame();
            Assert.False(ads.IsFailedToLoad);
            Assert.Equal(new[] { "failed", "loaded" }, events);
            var banner = BannerView.Created.Last();
            Assert.True(banner.IsShown);
            // Hide, Show and Destroy act on the last created view. Destroy also clears the created
            // flag.
            ads.HideBanner();
            Assert.False(banner.IsShown);
            ads.ShowBanner();
            Assert.True(banner.IsShown);
            ads.DestroyBanner();
            Assert.True(banner.IsDestroyed);
            Assert.False(ads.IsBannerCreated);

            // Starting the menu again must not add a second AdsBanner.
            StartMenu();
            Assert.Single(Object.FindObjectsOfType<AdsBanner>());
        }

        [Fact]
        public void InterstitialShowsOnlyOnceLoadedAndGoesWhenClosedOrFailed()
        {
            StartMenu();
            var ads = AdsBanner.Instance;

            // Showing before the ad has loaded does nothing. After a frame the unfilled ad is
            // destroyed without having been shown.
            ads.CreateInterstitial();
            ads.ShowInterstitial();
            Engine.Frame();
            var failed = InterstitialAd.Created.Single();
            Assert.True(failed.IsDestroyed);
            Assert.False(failed.IsShown);

            AdRequest.LetAdsFill(true);
            ads.CreateInterstitial();
            Engine.Frame();
            // With fill, the ad loads over one frame and shows on request. It is destroyed one
            // frame after showing.
            ads.ShowInterstitial();
            var shown = InterstitialAd.Created.Last();
            Assert.True(shown.IsShown);
            Engine.Frame();
            Assert.True(shown.IsDestroyed);
        }

        [Fact]
        public void BannerOverlayAndAdBuddizAreSetUpOnAndroid()
        {
            // Off Android there is no overlay, but AdBuddiz still receives exactly these two
            // calls, in this order.
            StartMenu();
            Assert.Null(BannerOverlay.Instance);
            Assert.Equal(new[] { "SetAndroidPublisherKey YOUR_ADBUDDIZ_PUBLISHER_KEY", "CacheAds" }, AdBuddizBinding.Calls);

            Engine.Platform = RuntimePlatform.Android;
            StartMenu();
            var overlay = BannerOverlay.Instance;
            Assert.False(overlay.canvas.activeSelf);
            // On Android the overlay starts hidden. Show activates its canvas and binds it to the
            // given camera, and Hide deactivates it.
            overlay.Show(CameraController.Instance.GetComponent<Camera>());
            Assert.True(overlay.canvas.activeSelf);
            Assert.Same(CameraController.Instance.GetComponent<Camera>(), overlay.canvas.GetComponent<Canvas>().worldCamera);
            overlay.Hide();
            Assert.False(overlay.canvas.activeSelf);
        }
    }

    /// <summary>
    /// Uses no instance of ServicesTests, so no handlers are attached to WindowsGate here.
    /// </summary>
    public class WindowsGateTests : GameTest
    {
        [Fact]
        public void WindowsGateWithNoListenersDoesNothingAndRefusesPurchases()
        {
            bool success = true;

            // Raising each event with nobody listening must not throw. The purchase request must
            // set success to false, overwriting its starting true.
            WindowsGate.RaiseUpdateProgress(1, 2, 3);
            WindowsGate.RaiseNotifyRate();
            WindowsGate.RaiseNotifyFeedback();
            WindowsGate.RaiseNotifyPurchase("10");
            WindowsGate.RaiseNotifyPurchaseComplete(0);
            WindowsGate.RaiseExit();
            WindowsGate.RaiseNotifyPurchaseRequest(0, out success);

            Assert.False(success);
        }
    }
}

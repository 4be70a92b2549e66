/*
 * Drives the ad layer through the test host and checks the text it writes: plugin calls, opened
 * links, dialogs and log lines all land in the captured output that Fresh.Take returns and clears.
 * Most tests start a new run, act by pressing named buttons or answering dialogs through
 * Host.Execute, then take the output and match it, so each Take bounds what one step produced.
 * Some build the ad test scene, others the game scene, and a few call the notifiers, YSupport or
 * YManager directly to pin counting and init rules. The runs share engine statics, which Fresh
 * resets before each test.
 */
using System.Linq;
using System.Reflection;
using CyraTo;
using CyraTo.Common;
using CyraTo.Core;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AdTests
    {
        /// <summary>
        /// Builds the ad test scene on a new run and lets one second of engine time pass so its
        /// startup has happened, then drops the startup output so the caller's first Take holds
        /// only its own actions.
        /// </summary>
        private static Host AdTest()
        {
            Fresh.Start();
            Host host = Host.AdTest();
            Engine.Run(1f);
            Fresh.Take();
            return host;
        }

        [Fact]
        public void AdTestLinksToastAndBannerButtons()
        {
            Host host = AdTest();
            // setBg is pressed twice so that both SetBackground True and False appear, which takes
            // each press to flip the background; Gravity is pressed once, so any one of the seven
            // gravity values is accepted.
            foreach (string b in new[] { "Rate", "Site", "MoreGames", "Toast", "b_Show", "b_Hide", "setBg", "setBg", "SetBgColor", "Gravity" }) host.Execute("press " + b);
            string log = Fresh.Take();
            Assert.Contains("open url: market://details?id=com.PeldaBex.BlockPuzzleStone", log);
            Assert.Contains("open url: http://yovogames.com/game/com.PeldaBex.BlockPuzzleStone", log);
            Assert.Contains("open url: market://search?q=pub:Games from DradetecGames !", log);
            Assert.Contains("dialog: toast (1) Toast test", log);
            Assert.Contains("plugin: ShowBanner\nlog: _Banner___OnAdShowing", log);
            Assert.Contains("plugin: HideBanner", log);
            Assert.Contains("plugin: SetBackground True\n", log);
            Assert.Contains("plugin: SetBackground False\n", log);
            Assert.Matches("plugin: SetBackgroundColor #[0-9A-F]{6}\n", log);
            Assert.Matches("plugin: SetGravity (49|81|51|53|83|85|99)\n", log);
        }

        [Fact]
        public void AdTestInterstitialAndReward()
        {
            Host host = AdTest();
            // The scene's startup has already loaded an interstitial, so one is ready before any
            // press; it is still ready after showing because the close is followed by a new load,
            // and the log order Showing, Closed, Loaded checks that sequence.
            Assert.True(NotifierInterstitial.IsInterstitionalReady());
            host.Execute("press i_Show");
            Assert.True(NotifierInterstitial.IsInterstitionalReady());
            string log = Fresh.Take();
            Assert.True(log.IndexOf("OnAdShowing") < log.IndexOf("OnAdClosed") && log.IndexOf("OnAdClosed") < log.IndexOf("OnAdLoaded"));
            Assert.DoesNotContain("Exception", log);
            host.Execute("press r_Show");
            Assert.Contains("log: REWARDED FINISH -> key=rewardKeyTest value=rewardValueTest", Fresh.Take());
        }

        [Fact]
        public void AdTestPopupsBringBackTheAnswer()
        {
            Host host = AdTest();
            host.Execute("press popups_1");
            // The first popup has a single button, listed as [0]; the chosen index comes back in
            // the callback log next to the popup's text, as with each popup below.
            Assert.Contains("dialog: title: mess  [0] ok\n", Fresh.Take());
            host.Execute("answer 0");
            Assert.Contains("log: OnDialogClickBut___0___Test popup", Fresh.Take());
            host.Execute("press popups_2");
            host.Execute("answer 1");
            Assert.Contains("log: OnDialogClickBut___1___Test popup", Fresh.Take());
            // Only the third popup offers a button at index 2; pressing it again and escaping
            // gives the escape callback instead of a button index.
            host.Execute("press popups_3");
            Assert.Contains("[2] laiter", Fresh.Take());
            host.Execute("answer 2");
            Assert.Contains("log: OnDialogClickBut___2___Test popup", Fresh.Take());
            host.Execute("press popups_3");
            host.Execute("answer escape");
            Assert.Contains("log: OnDialogEscape___Test popup", Fresh.Take());
        }

        [Fact]
        public void ExitPromptWaitsForItsAnswerAndQuitsOnZero()
        {
            Host host = AdTest();
            // Pressing twice while the prompt is open still yields one exit dialog, so a second
            // press must not stack another prompt.
            host.Execute("press popups _tryA");
            host.Execute("press popups _tryA");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(Fresh.Take(), "dialog: exit"));
            host.Execute("answer 1");
            Assert.False(Engine.HasQuit);
            // Answer 1 and escape each close the prompt without quitting; the count of two below
            // covers the two presses since the last Take, one before and one after the escape.
            host.Execute("press popups _tryA");
            host.Execute("answer escape");
            Assert.False(Engine.HasQuit);
            host.Execute("press popups _tryA");
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(Fresh.Take(), "dialog: exit").Count);
            // Only answer 0 quits: its callback is logged first, then the plugin is stopped, and
            // the engine reports the quit.
            host.Execute("answer 0");
            Assert.Contains("log: OnTryQuitApp___0\nplugin: Stop", Fresh.Take());
            Assert.True(Engine.HasQuit);
        }

        [Fact]
        public void GravityNumbers()
        {
            Fresh.Game();
            Fresh.Take();
            // Every BannerGravity value is set in the order Enum.GetValues returns them; the
            // expected string pins both that each value logs exactly one SetGravity and the number
            // each one gives.
            foreach (YManager.BannerGravity g in System.Enum.GetValues(typeof(YManager.BannerGravity))) YManager.BannerSetGravity(g);
            Assert.Equal("49 81 51 53 83 85 99", string.Join(" ", System.Text.RegularExpressions.Regex.Matches(Fresh.Take(), @"SetGravity (\d+)").Select(m => m.Groups[1].Value)));
        }

        /// <summary>YManager.Create, as Core's Awake calls it, from the host's prefab with those flags off.</summary>
        private static string Init(params string[] _flagsOff)
        {
            // Fresh.Game runs first only so the prefab can be loaded and changed; the later
            // Fresh.Start resets the run, and the changed prefab is registered again so
            // YManager.Create loads it. With any flag off, gravity is also set to ApplyFromSite,
            // which the second case below expects to log no SetGravity line.
            Fresh.Game();
            YManager prefab = Resources.Load<GameObject>("_YManager").GetComponent<YManager>();
            foreach (string flag in _flagsOff)
                typeof(YManager).GetField(flag, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(prefab, false);
            if (_flagsOff.Length > 0)
                typeof(YManager).GetField("m_bannerGravity", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(prefab, YManager.BannerGravity.ApplyFromSite);
            Fresh.Start();
            Resources.Register("_YManager", prefab.gameObject);
            YManager.Create();
            return Fresh.Take();
        }

        [Fact]
        public void InitAddsOnlyTheNetworksAndNotifiersThatAreOn()
        {
            // With every flag on, networks 0 to 2 are added and the start sequence goes notifiers,
            // gravity 81, period 30, background on, color #000000, then Start, in that order.
            string log = Init();
            Assert.Contains("plugin: AddNetwork 0 null [admobBannerLow-id,admobBannerMedium-id,admobBannerHigh-id] [admobInterstitialLow-id,admobInterstitialMedium-id,admobInterstitialHigh-id] [admobReward-id] []\n", log);
            Assert.Contains("plugin: AddNetwork 1 facebook-app [facebookBannerLow-id,facebookBannerMedium-id,facebookBannerHigh-id] [facebookInterstitialLow-id,facebookInterstitialMedium-id,facebookInterstitialHigh-id] null null\n", log);
            Assert.Contains("plugin: AddNetwork 2 unityIdAdsStore-id null null null null\n", log);
            Assert.Contains("plugin: SetNotifiers notifier notifier notifier null\nplugin: SetGravity 81\nplugin: SetInterstitialPeriod 30\nplugin: SetBackground True\nplugin: SetBackgroundColor #000000\nplugin: Start", log);

            // With the three network flags off, network 3 is the only one added; with both
            // callback flags off the first two notifiers become null, and with the background flag
            // off SetBackground is False and no color line follows.
            log = Init("m_isAdmob", "m_isFacebook", "m_isUnityAds", "m_isBannerCallback", "m_isInterstitialCallback", "m_bannerIsBackgraund");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "AddNetwork"));
            Assert.Contains("plugin: AddNetwork 3 chartboostIdApp-id|chartboostSignature-id null [Default] [Default] null", log);
            Assert.Contains("plugin: SetNotifiers null null notifier null\nplugin: SetInterstitialPeriod 30\nplugin: SetBackground False\nplugin: Start", log);
        }

        [Fact]
        public void InterstitialCountFallsOnShowOrErrorAndNeverBelowZeroOnLoad()
        {
            Fresh.Game();
            NotifierInterstitial n = new NotifierInterstitial();
            EventParamsAd e = new EventParamsAd(0, AdUnitType.banner, 0);
            Assert.False(NotifierInterstitial.IsInterstitionalReady());
            n.OnAdLoaded(null, e);
            Assert.True(NotifierInterstitial.IsInterstitionalReady());
            // Trace: the load makes one ready, showing takes it back to none and the show error
            // would take it lower; the next load makes it ready again, which holds only if the
            // error left the count at zero rather than minus one.
            n.OnAdShowing(null, e);
            n.OnAdShowError(null, e);
            Assert.False(NotifierInterstitial.IsInterstitionalReady());
            n.OnAdLoaded(null, e);
            Assert.True(NotifierInterstitial.IsInterstitionalReady());
            n.OnAdShowing(null, e);
            Assert.False(NotifierInterstitial.IsInterstitionalReady());
        }

        [Fact]
        public void RewardAnswersItsPendingRequestOnce()
        {
            Fresh.Game();
            GameObject target = new GameObject("target", typeof(C_OnGUI));
            NotifierReward n = new NotifierReward();
            EventParamsAd e = new EventParamsAd(0, AdUnitType.reward, 0);
            // The first request is rewarded, then closed, and must log FINISH once; the second is
            // closed before any reward and must log NOT SHOW, after which the late reward finds
            // nothing pending, so the log holds exactly two REWARDED lines.
            NotifierReward.SetParams(target, "methodCallback", "k", "v");
            n.OnAdRewarded(null, e);
            n.OnAdClosed(null, e);
            NotifierReward.SetParams(target, "methodCallback", "k2", "v2");
            n.OnAdClosed(null, e);
            n.OnAdRewarded(null, e);
            string log = Fresh.Take();
            Assert.Contains("REWARDED FINISH -> key=k value=v\n", log);
            Assert.Contains("NOT SHOW REWARDED -> key=k2 value=v2\n", log);
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(log, "REWARDED ").Count);
        }

        [Fact]
        public void AdsHideStopsInterstitials()
        {
            Fresh.Game();
            // AdsHide(false) leaves interstitials allowed; AdsHide(true) hides the banner at once
            // and makes later InterstitialShow calls do nothing.
            YSupport.AdsHide(false);
            YSupport.InterstitialShow();
            Assert.Contains("plugin: ShowInterstitial", Fresh.Take());
            YSupport.AdsHide(true);
            Assert.Contains("plugin: HideBanner", Fresh.Take());
            YSupport.InterstitialShow();
            Assert.DoesNotContain("ShowInterstitial", Fresh.Take());
        }

        [Fact]
        public void PlusGivesTwoRotations()
        {
            Host host = Fresh.Playing();
            // One press shows the rewarded ad and, in this run, grants two rotations at once; they
            // are saved to PlayerPrefs and the plus offer shows as off.
            host.Execute("press Plus");
            Assert.Contains("plugin: ShowRewarded", Fresh.Take());
            Assert.Contains("rotations: 2  plus: off", host.Screen());
            Assert.Equal(2, PlayerPrefs.GetInt("Rotations"));
        }

        [Fact]
        public void WatchAdOnTheMissingRotationsScreen()
        {
            Host host = Fresh.Playing();
            // Opens the missing rotations screen directly; WatchAd there grants two rotations, and
            // both Close from it and Close from the shop lead back to the play screen.
            host.core.MissingRotations();
            host.Execute("press WatchAd");
            Assert.Contains("rotations: 2", host.Screen());
            host.Execute("press Close");
            Assert.StartsWith("screen: Play", host.Screen());
            host.Execute("press Shop");
            host.Execute("press Close");
            Assert.StartsWith("screen: Play", host.Screen());
        }

        [Fact]
        public void PurchasesAreRefusedUnpaid()
        {
            // BillingStore.s_isPaid is false after Fresh, so every purchase fails: RemoveAds is
            // pressed once before Play and once from the shop, giving two remove_ad failures, and
            // neither the Ads key nor the rotations change.
            Host host = Fresh.Game();
            host.Execute("press RemoveAds");
            host.Execute("press Play");
            host.Execute("press Shop");
            host.Execute("press BuyUnlimited");
            host.Execute("press RemoveAds");
            string log = Fresh.Take();
            Assert.Contains("Purchase failed: rotations_unlimited", log);
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(log, "Purchase failed: remove_ad").Count);
            Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
            Assert.Contains("rotations: 0", host.Screen());
        }

        [Fact]
        public void PaidRemoveAdsTurnsBannerAndInterstitialOff()
        {
            Host host = Fresh.Game();
            // With purchases paid, RemoveAds hides the banner at once, and leaving play afterwards
            // shows neither banner nor interstitial and goes straight to the menu.
            Billing.BillingStore.s_isPaid = true;
            host.Execute("press RemoveAds");
            Assert.Contains("plugin: HideBanner", Fresh.Take());
            host.Execute("press Play");
            host.Execute("press Menu");
            string log = Fresh.Take();
            Assert.DoesNotContain("ShowBanner", log);
            Assert.DoesNotContain("ShowInterstitial", log);
            Assert.StartsWith("screen: Menu", host.Screen());
        }

        [Fact]
        public void MenuWaitsThreeSecondsWhenTheInterstitialDoesNotAnswer()
        {
            Host host = Fresh.Playing();
            // With the Ads key at 1 an interstitial is tried on the way back to the menu; it never
            // answers in this run, so the play screen still shows at 2.5 seconds and the menu
            // follows by 3.5.
            PlayerPrefs.SetInt("Ads", 1);
            host.core.BackToMenuClick();
            Engine.Run(2.5f);
            Assert.StartsWith("screen: Play", host.Screen());
            Engine.Run(1f);
            Assert.StartsWith("screen: Menu", host.Screen());
        }

        [Fact]
        public void PauseIsForwardedToThePlugin()
        {
            Host host = Fresh.Game();
            // Pause on and off each reach the plugin as OnApplicationPause with the matching flag,
            // in that order.
            host.Execute("pause on");
            host.Execute("pause off");
            Assert.Contains("plugin: OnApplicationPause True\nplugin: OnApplicationPause False", Fresh.Take());
        }
    }
}

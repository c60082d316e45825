/*
 * Tests billing, cash packs, the ad keys, the free-gold video and the email buttons. Purchases and
 * alert answers are raised by reading private static delegate fields through reflection and
 * invoking them. Game.Count checks how often a log line appeared. Game.Start(Game.Save) restarts
 * on the same save folder to show that prefs persist.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StoreTests {
	// Only a test can complete a purchase: it raises the billing event itself.
	static void Complete(string id) {
		// Invoking the delegate throws if nothing has subscribed, so this relies on the scene from
		// Game.Start listening.
		var complete = (Action<PurchasableItem>)typeof(Unibiller).GetField("onPurchaseComplete", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		complete(new PurchasableItem(id));
	}

	[Fact]
	public void BillingAnswersUnpaidAndOnlyACompletedPurchasePays() {
		Game.Start();
		TweenAlpha spinner = Game.Get<TweenAlpha>("Spinner");
		// Without a completion, the buy must log one failure, the restore must log once, cash must
		// stay at 500 and the spinner must stop.
		Game.Do("send BuyCash PurchaseClick", "send Restore PurchaseClick", "wait 0.5");
		Assert.Equal(1, Game.Count("purchase cashpack1 failed"));
		Assert.Equal(1, Game.Count("billing: restore"));
		Assert.Equal((0, 500, false), (PlayerPrefs.GetInt("CashPack1"), UpdateCash.GetCash(), spinner.enabled));
		string raised = null;
		PurchaseBooster.storeCallbacksWithPlayerPref += pref => raised = pref;
		// An unknown id changes nothing. cashpack1 sets its pref and adds 1000 (500 to 1500)
		// without raising the booster event.
		Complete("other");
		Assert.Equal(500, UpdateCash.GetCash());
		Complete("cashpack1");
		Assert.Equal((1, 1500), (PlayerPrefs.GetInt("CashPack1"), UpdateCash.GetCash()));
		Assert.Null(raised);
		// removeads sets both ad prefs and raises the booster event with NoAds.
		Complete("removeads");
		Assert.Equal((1, 1, "NoAds"), (PlayerPrefs.GetInt("NoAds"), PlayerPrefs.GetInt("AdRemoval"), raised));
		Assert.True(Game.Find("BuyNoAdsBadge").activeInHierarchy);
		Assert.Equal(1, Game.Count("promo: ad removal purchased"));
		// After the restart the badge stays, the booster on BuyNoAds has removed itself, and no ad
		// service is started.
		Game.Start(Game.Save);
		Assert.True(Game.Find("BuyNoAdsBadge").activeInHierarchy);
		Assert.Null(Game.Get<PurchaseBooster>("BuyNoAds"));
		Assert.Equal(1, Game.Count("promo: launched, no ads"));
		Assert.Equal(0, Game.Count("chartboost"));
	}

	[Fact]
	public void EachCashPackAddsItsCashAndTheLastUnlocksEverything() {
		Game.Start();
		// This first CashPack4, sent by command, must change neither cash nor the loader unlock.
		Game.Do("send Store CashPack4", "wait 1");
		Assert.Equal((500, 0), (UpdateCash.GetCash(), PlayerPrefs.GetInt("LoadSkin")));
		GameObject store = Game.Find("Store");
		foreach (string pack in new[] { "CashPack1", "CashPack2", "CashPack3" }) store.SendMessage(pack);
		// Packs 1 to 3 together add 18000 (500 to 18500) and leave ads and the loader locked.
		Assert.Equal((18500, 0), (UpdateCash.GetCash(), PlayerPrefs.GetInt("AdRemoval")));
		Assert.True(Game.Find("LoadSkinLock").activeInHierarchy);
		Assert.False(Game.Find("LoadSkinButton").activeInHierarchy);
		// Pack 4 adds 30000 and sets AdRemoval and LoadSkin. The 2 s wait lets the loader's lock
		// check see this and remove itself.
		store.SendMessage("CashPack4");
		Game.Do("wait 2");
		Assert.Equal((48500, 1, 1), (UpdateCash.GetCash(), PlayerPrefs.GetInt("AdRemoval"), PlayerPrefs.GetInt("LoadSkin")));
		Assert.False(Game.Find("LoadSkinLock").activeInHierarchy);
		Assert.Null(Game.Get<CheckUnlocked>("LoadSkin"));
		Assert.True(Game.Find("LoadSkinButton").activeInHierarchy);
		Assert.True(Game.Find("AdBanner").activeInHierarchy && !Game.Find("NoAdsThanks").activeInHierarchy);
		// AdRemoved swaps the banner for the thanks text, and the restart shows the same state
		// from prefs.
		Game.Do("send AdBanner AdRemoved", "send NoAdsThanks AdRemoved");
		Assert.True(!Game.Find("AdBanner").activeInHierarchy && Game.Find("NoAdsThanks").activeInHierarchy);
		Game.Start(Game.Save);
		Assert.True(!Game.Find("AdBanner").activeInHierarchy && Game.Find("NoAdsThanks").activeInHierarchy);
	}

	[Fact]
	public void RunsTakeTheAdKeysByTurnsAndMoreAppsAsksThePromoService() {
		Game.Start();
		// The first run uses the first app key and counts one run. The second run uses the other
		// key, so the keys alternate with RunCounts.
		Assert.Equal((1, 1, 1), (Game.Count("init YOUR_CHARTBOOST_APP_ID"), Game.Count("cache interstitial"), PlayerPrefs.GetInt("RunCounts")));
		Game.Start(Game.Save);
		Assert.Equal((1, 2), (Game.Count("init YOUR_OTHER_CHARTBOOST_APP_ID"), PlayerPrefs.GetInt("RunCounts")));
		Game.Do("send MoreApps Clicked");
		Assert.Equal(1, Game.Count("promo: more apps"));
	}

	[Fact]
	public void FreeGoldAsksOnceThenPaysForTheVideo() {
		Game.Start();
		Assert.True(Game.Find("VideoButton").activeInHierarchy);
		var alert = (Action<string>)typeof(EtceteraAndroidManager).GetField("alertButtonClickedEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		// A No raised before any click must be ignored.
		alert("No");
		// Two clicks 0.3 s apart show no alert at once. After another 0.3 s exactly one alert
		// appears and 25 gold is paid (500 to 525).
		Game.Do("send FreeGold Clicked", "wait 0.3", "send FreeGold Clicked");
		Assert.Equal(0, Game.Count("alert:"));
		Game.Do("wait 0.3");
		Assert.Equal(1, Game.Count("alert: Watch Video Ad? | Watch a video ad for 25 Gold?"));
		Assert.Equal(525, UpdateCash.GetCash());
		Assert.Equal(1, Game.Count("toast: You gained 25 Gold"));
	}

	[Fact]
	public void EmailButtonsOpenTheComposerOnceAfterTheirDelay() {
		Game.Start();
		// Each button is clicked twice but must open the composer once. Export opens within 0.2 s
		// with the saved skin attached, and feedback opens within a further second.
		Game.Do("send ExportSkin OnClick", "send ExportSkin OnClick", "send Feedback Email", "send Feedback Email");
		Assert.Equal(0, Game.Count("email:"));
		Game.Do("wait 0.2");
		Assert.Equal(1, Game.Count("email: " + Game.Save + "/characterSkin3.png | Minecraft Skin |"));
		Game.Do("wait 1");
		Assert.Equal(1, Game.Count("email: feedback@support-mail.example | "));
		Assert.Equal(2, Game.Count("email:"));
	}
}

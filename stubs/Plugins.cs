// Stand-ins for the plug-ins the game calls, none of which can be had here: the in-app billing
// service (Unibiller), the ad services (ChartboostAndroid, PPPromoBinding, AdColony), the device's
// email, toast and alert (EtceteraAndroid) and the message library (IHandle, MonoBehaviourEx).
// Each prints what it is asked.
using System;
using UnityEngine;

public enum UnibillState { SUCCESS }

public class PurchasableItem {
	public string name;
	public string Id;
	public string PurchaseType = "Consumable";
	public PurchasableItem(string id) { Id = name = id; }
}

// Answers unpaid: a purchase fails and a restore restores nothing. Nothing here makes a purchase
// go through.
public static class Unibiller {
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<bool> onTransactionsRestored;

	/// <summary>
	/// Always empty in this stub, unlike Unibill, which lists the items of its inventory.
	/// </summary>
	public static PurchasableItem[] AllPurchasableItems { get { return new PurchasableItem[0]; } }

	public static void Initialise() {
		Console.WriteLine("billing: initialise");
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(string id) {
		Console.WriteLine("billing: purchase " + id + " failed, not paid");
		if (onPurchaseFailed != null) onPurchaseFailed(new PurchasableItem(id));
	}

	public static void restoreTransactions() {
		Console.WriteLine("billing: restore, nothing to restore");
		if (onTransactionsRestored != null) onTransactionsRestored(false);
	}

	internal static void Reset() {
		onBillerReady = null;
		onPurchaseComplete = null;
		onPurchaseFailed = null;
		onPurchaseCancelled = null;
		onTransactionsRestored = null;
	}
}

public static class ChartboostAndroid {
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) {
		Console.WriteLine("chartboost: init " + appId + " " + appSignature);
	}
	public static void cacheInterstitial(string location) { Console.WriteLine("chartboost: cache interstitial"); }
	public static void showInterstitial(string location) { Console.WriteLine("chartboost: show interstitial"); }
}

public static class PPPromoBinding {
	public static void triggerCustomEvent(string name) { Console.WriteLine("promo: event " + name); }
	public static void applicationDidLaunchDontShowAdPromos() { Console.WriteLine("promo: launched, no ads"); }
	public static void userDidPurchaseAdRemoval() { Console.WriteLine("promo: ad removal purchased"); }
	public static void moreGreatApps() { Console.WriteLine("promo: more apps"); }
}

// After Configure a rewarded video is available; ShowV4VC plays it at once.
public static class AdColony {
	public static Action OnVideoStarted;
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	public static Action<bool, string> OnAdAvailabilityChange;
	static string zone;
	const int Amount = 25;

	public static void Configure(string version, string appId, params string[] zoneIds) {
		Console.WriteLine("adcolony: configure " + appId);
		zone = zoneIds.Length > 0 ? zoneIds[0] : "";
		if (OnAdAvailabilityChange != null) OnAdAvailabilityChange(true, zone);
	}

	public static bool IsV4VCAvailable() { return zone != null; }
	public static int GetV4VCAmount() { return Amount; }

	public static void ShowV4VC(bool showPrePopup) {
		Console.WriteLine("adcolony: video played");
		if (OnVideoStarted != null) OnVideoStarted();
		if (OnVideoFinished != null) OnVideoFinished(true);
		if (OnV4VCResult != null) OnV4VCResult(true, zone, Amount);
	}

	internal static void Reset() { zone = null; }
}

// An alert is answered with its positive button.
public static class EtceteraAndroid {
	public static void showEmailComposer(string toAddressOrAttachment, string subject, string body, bool isHTML) {
		Console.WriteLine("email: " + toAddressOrAttachment + " | " + subject + " | " + body);
	}
	public static void showToast(string text, bool useShortDuration) { Console.WriteLine("toast: " + text); }
	public static void showAlert(string title, string message, string positiveButton, string negativeButton) {
		Console.WriteLine("alert: " + title + " | " + message + " [" + positiveButton + "] [" + negativeButton + "]");
		// The answer comes at once, inside showAlert and before it returns, where on a device it
		// comes later when the user taps.
		EtceteraAndroidManager.Answer(positiveButton);
	}
}

public static class EtceteraAndroidManager {
	public static event Action<string> alertButtonClickedEvent;
	internal static void Answer(string button) { if (alertButtonClickedEvent != null) alertButtonClickedEvent(button); }
}

public interface IHandle<T> {
	void Handle(T message);
}

public class MonoBehaviourEx : MonoBehaviour {}

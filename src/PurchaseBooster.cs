/*
 * Store button built on Unibiller. The first instance to wake initialises billing. A one-time
 * product that is already owned shows its badge and drops this component. Every instance
 * subscribes to the shared purchase events, so each success is filtered by product id. A match
 * adds value to the pref, messages callbackObj, stops the spinner and, for one-time products,
 * shows the badge and raises storeCallbacksWithPlayerPref.
 */
using UnityEngine;
using System;

public class PurchaseBooster : MonoBehaviour
{
    public string inAppString;
    public string playerPref;
    public int value;

    public GameObject callbackObj;
    public string callbackFunc;

    public TweenAlpha spinnerTween;
    public TweenAlpha purchasedImage;

    static bool bSupported = false;

    public bool oneTimePurchase = false;

    public bool bRestore = false;
    public bool bUnlockAll = false;
    public string[] unlockAllPrefs;

    /// <summary>
    /// Static, so only the first instance to wake initialises Unibiller and enumerates its items.
    /// </summary>
    private static bool bInit = false;

    /// <summary>
    /// Raised with the pref key after a one-time product succeeds.
    /// </summary>
    public static event Action<string> storeCallbacksWithPlayerPref;

    void Awake()
    {
        if (!bInit)
        {
            Unibiller.onBillerReady += BillingReady;
            Unibiller.Initialise();

            bInit = true;

            // Enumerate all available items.
            foreach (PurchasableItem p in Unibiller.AllPurchasableItems)
            {
                print(p.name);
                print(p.Id);
                print(p.PurchaseType);
            }
        }
        bInit = true;

        // An already owned one-time product shows its badge and removes this component, so the
        // button no longer starts purchases.
        if (oneTimePurchase)
        {
            if (PlayerPrefs.GetInt(playerPref) >= 1)
            {
                purchasedImage.gameObject.SetActive(true);

                RealUnregister();

                Destroy(this);
            }
            else
            {
                purchasedImage.gameObject.SetActive(false);
            }
            
        }
        else if (!bRestore)
        {
            // Repeatable products hide the badge, while restore buttons leave it as set in the
            // scene.
            purchasedImage.gameObject.SetActive(false);
        }

    }

    void Start()
    {
        // Every button subscribes to these shared events, so each one hears every result.
        Unibiller.onPurchaseComplete += PurchaseSuccess;
        Unibiller.onTransactionsRestored += RestoreComplete;
        Unibiller.onPurchaseFailed += PurchaseFailed;
        Unibiller.onPurchaseCancelled += PurchaseCancelled;
    }

    void BillingReady(UnibillState billState)
    {
        print(billState);
    }
	#region Object

    void OnDestroy()
    {
    }
	#endregion

	#region Purchase

    /// <summary>
    /// Click handler. It re-checks ownership, shows the spinner, then restores past transactions or
    /// starts buying inAppString.
    /// </summary>
    void PurchaseClick()
    {
        //already purchased? don't purch more
        if (PlayerPrefs.GetInt(playerPref) >= 1 && oneTimePurchase)
            return;

		bPurchasing = true;

        spinnerTween.Play(true);

        if (bRestore)
        {
            Unibiller.restoreTransactions();
        }
        else
        {
            Unibiller.initiatePurchase(inAppString);
        }
	}

    void RestoreComplete(bool status)
    {
        UnRegister();
    }

    void PurchaseSuccess(PurchasableItem item)
    {
        print("success: " + item.Id);

        PurchaseSuccess(item.Id);
    }

    void PurchaseSuccess(string id)
    {
        // Also accepts the unlock-all product id, so one unlock-all purchase credits every
        // listening button.
        if (inAppString == id || id == "com.melnoren.danceviewer3d.unlockall")
        {
            print(inAppString);

            UnRegister();

            // Adds value to the stored count. For example, a pref at 2 with value 5 becomes 7.
            PlayerPrefs.SetInt(playerPref, PlayerPrefs.GetInt(playerPref) + value);

            // SendMessage runs the method named by callbackFunc on callbackObj.
            if (callbackObj != null)
                callbackObj.SendMessage(callbackFunc);

			spinnerTween.Play(false);

            if (oneTimePurchase)
            {
                purchasedImage.Play(true);
                purchasedImage.gameObject.SetActive(true);

                if (storeCallbacksWithPlayerPref != null)
                {
                    storeCallbacksWithPlayerPref(playerPref);
                }
            }
        }
    }

    /// <summary>
    /// Cancel and failure only stop the spinner. Nothing is credited.
    /// </summary>
    void PurchaseCancelled(PurchasableItem item)
    {
        print("cancelled: " + inAppString);
        UnRegister();
    }

    void PurchaseFailed(PurchasableItem item)
    {
        print("failed: " + inAppString);
        UnRegister();
    }
    /// <summary>
    /// Shared by the restore, cancel, failure and success paths. It clears the static purchasing
    /// flag and hides the spinner.
    /// </summary>
    void UnRegister()
    {
        bPurchasing = false;
        spinnerTween.Play(false);
    }

    void RestoreFailed(string err)
    {
        UnRegister();
    }

    void RealUnregister()
    {
      
    }


    static bool bPurchasing = false;
	#endregion
}

/*
 * Purchase completion handlers: each cash pack adds its inspector-set amount, and pack 4 also sets
 * the skin flag and removes ads.
 */
using UnityEngine;

public class StoreCallbacks : MonoBehaviour {
	public int nCashPack1;
	public int nCashPack2;
	public int nCashPack3;
	public int nCashPack4;

	void RemoveAds(){
		print("ad removal done");
		// SceneManager's Start reads this pref to skip ad setup on later launches.
		PlayerPrefs.SetInt("AdRemoval",1);
		PPPromoBinding.userDidPurchaseAdRemoval();
	}

	void CashPack1(){
		print("cash pack 1 done");
		UpdateCash.AddCash(nCashPack1);
	}
	void CashPack2(){
		print("cash pack 2 done");
		UpdateCash.AddCash(nCashPack2);
	}
	void CashPack3(){
		print("cash pack 3 done");
		UpdateCash.AddCash(nCashPack3);
	}
	void CashPack4(){
		print("cash pack 4 done");
		UpdateCash.AddCash(nCashPack4);

		LoadSkin();
		RemoveAds();
	}
	void LoadSkin(){
		print("load skin done");
		PlayerPrefs.SetInt("LoadSkin",1);
	}

}

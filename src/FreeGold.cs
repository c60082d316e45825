/*
 * Offers gold for rewarded AdColony videos. Update shows objToEnableDisable only while a reward
 * video is available. Clicked opens a confirmation alert half a second later, a "Yes" answer plays
 * the video, and a successful reward adds the amount to cash and shows a toast.
 */
using UnityEngine;
 
public class FreeGold : MonoBehaviour {

	public GameObject objToEnableDisable;

	private bool bShowing;
	/// <summary>
	/// Holds the last seen availability so SetActive runs only when it changes, not every frame.
	/// </summary>
	private bool bEnabled;

	void Start () {

		AdColony.Configure ("1.0", "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_ZONE_ID");
		AdColony.OnVideoStarted  = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.OnAdAvailabilityChange = OnAdAvailableChange;

		EtceteraAndroidManager.alertButtonClickedEvent += AlertClicked;
	}


	// for clean up
	void OnDestroy() {
		// remove all events using -=
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertClicked;
	}

	void OnVideoStarted() {

	}
	
	void OnAdAvailableChange(bool available, string zone ) {
	
	}
	
	void OnVideoFinished(bool ad_shown) {

	}

	void OnV4VCResult(bool success, string name, int amount) {

		if(success){
			UpdateCash.AddCash( amount );
			EtceteraAndroid.showToast( "You gained " + amount + " Gold for viewing this video.", false);
		}
	}


	void Update () {
	
		if(gameObject.activeInHierarchy){
			if (AdColony.IsV4VCAvailable()){  
				if( !bEnabled ){
					objToEnableDisable.SetActive(true);
					print("has video");
				}
				bEnabled = true;
			}else{
				if( bEnabled ){
					objToEnableDisable.SetActive(false);
					print("no video");
				}
				bEnabled = false;
			}
		}
	}


	void Clicked () {

		// bShowing keeps repeated clicks from queuing more alerts until ShowStuff runs.
		if(!bShowing){
			bShowing = true;
			Invoke("ShowStuff", 0.5f );
		}

	}


	void ShowStuff(){
		EtceteraAndroid.showAlert( "Watch Video Ad?" , "Watch a video ad for " + AdColony.GetV4VCAmount() + " Gold?", "Yes" , "No");
		bShowing = false;
	}


	void AlertClicked( string value ){

		print("alert clicked: " + value );

		// Matches the "Yes" button label that ShowStuff passes to showAlert.
		if( value == "Yes") {
			AdColony.ShowV4VC(false);
		}
	}


}

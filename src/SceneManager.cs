/*
 * Sets up starting cash and ads, then turns taps or clicks on the world object into scene clicks.
 * Start gives 500 cash on first launch and skips ad setup once ad removal is bought. Otherwise it
 * picks one of two ad key pairs by run count. Each frame, a new touch or mouse press must hit
 * world through this camera and nothing through guiCamera. Such a press goes to the static
 * clickedItem and plays every guiTween.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {
	public GameObject world;
	
	public static GameObject objectToSpawn;

	public static ClickedItem clickedItem;

	public TweenPosition[] guiTween;

	public Camera guiCamera;

	// Chartboost keys
	string myChartboostKeyID = "YOUR_CHARTBOOST_APP_ID";
	string myChartboostKeySig = "YOUR_CHARTBOOST_APP_SIGNATURE";
	
	string otherChartboostKeyID = "YOUR_OTHER_CHARTBOOST_APP_ID";
	string otherChartboostKeySig = "YOUR_OTHER_CHARTBOOST_APP_SIGNATURE";
	
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("FirstEnter") == 0){
			PlayerPrefs.SetInt("FirstEnter",1);
			UpdateCash.SetCash(500);
		}

		if(PlayerPrefs.GetInt("AdRemoval") >= 1){
			PPPromoBinding.applicationDidLaunchDontShowAdPromos();
			return;
		}

		// An even RunCounts picks the first pair, odd the second, and the count is raised
		// afterwards, so runs 0, 1, 2 use first, second, first.
		if(PlayerPrefs.GetInt("RunCounts") % 2 == 0){
			ChartboostAndroid.init(myChartboostKeyID, myChartboostKeySig, false);
		}
		else{
			ChartboostAndroid.init(otherChartboostKeyID, otherChartboostKeySig, false);
		}

		PlayerPrefs.SetInt("RunCounts",PlayerPrefs.GetInt("RunCounts") + 1);

		ChartboostAndroid.cacheInterstitial(null);

	}

	void ClickedInScene(Vector3 point){
		
		if(clickedItem != null){
			clickedItem.ClickedInScene(point);
		}

	}

	// Update is called once per frame
	void Update () {
		bool bTouch = false;
		foreach(Touch touch in Input.touches){
			bTouch = true;
			if(touch.phase == TouchPhase.Began){
				Ray ray = camera.ScreenPointToRay(touch.position);
				RaycastHit hitInfo = new RaycastHit();

				Ray guiRay = guiCamera.ScreenPointToRay(touch.position);

				if(Physics.Raycast(ray, out hitInfo)){
					if(hitInfo.collider.gameObject == world && !Physics.Raycast(guiRay)){
						ClickedInScene(hitInfo.point);
						foreach(TweenPosition tween in guiTween){
							tween.enabled = true;
							tween.Play(true);
						}
					}
				}
			}
		}


		// Mouse input is read only on frames with no touches; comparing MyInput's current and
		// previous key state fires once, on the frame the button goes down.
		if(!bTouch){
		if(MyInput.g_KeyDown[0] && !MyInput.g_KeyDownPrev[0]){
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);	
			RaycastHit hitInfo = new RaycastHit();

			Ray guiRay = guiCamera.ScreenPointToRay(Input.mousePosition);


			if(Physics.Raycast(ray, out hitInfo) && !Physics.Raycast(guiRay)){
				if(hitInfo.collider.gameObject == world){
					ClickedInScene(hitInfo.point);
					foreach(TweenPosition tween in guiTween){
							tween.enabled = true;
							tween.Play(true);
					}
				}
			}
		}
		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
}

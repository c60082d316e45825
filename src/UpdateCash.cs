/*
 * Keeps the player's cash in PlayerPrefs under CASH_PREF and shows it in a label as a dollar
 * amount. Awake copies the inspector references into static fields for the static methods. The
 * label refresh and SpawnTextToCash rely on an instance having woken first. Purchase subtracts and
 * AddCash adds by purchasing a negative amount. Both end in SetCash, which saves and refreshes the
 * label. SpawnTextToCash maps a world point through the game camera's viewport into the GUI camera
 * and spawns floating text there.
 */
using UnityEngine;

public class UpdateCash : MonoBehaviour {
	public const string CASH_PREF = "CurrentCash";

	public UILabel cashLabel;

	public GameObject spawnCashTemplate;

	public Transform SpawnerRoot;

	public Camera gameCamera;
	public Camera guiCamera;

	static UILabel s_cashLabel;
	static GameObject s_spawnCashTemplate;
	static Transform s_SpawnerRoot;

	static Camera s_gameCamera;
	static Camera s_guiCamera;

	void Awake(){
		s_cashLabel = cashLabel;
		s_spawnCashTemplate = spawnCashTemplate;
		s_SpawnerRoot = SpawnerRoot;

		s_gameCamera = gameCamera;
		s_guiCamera = guiCamera;

		_UpdateSelf();
	}

	void _UpdateSelf(){
		if(cashLabel != null){
			cashLabel.text = "$" + GetCash();
		}
	}

	public static void UpdateSelf(){
		if(s_cashLabel != null){
			s_cashLabel.text = "$" + GetCash();
		}
	}

	public static int GetCash(){
			return PlayerPrefs.GetInt(CASH_PREF);
	}

	public static void SetCash(int c){
		print("cash: " + c);
		PlayerPrefs.SetInt(CASH_PREF,c);
		UpdateSelf();
	}

	public static void Purchase(int cost){
		SetCash(GetCash()-cost);
	}

	public static void AddCash(int c){
		// Adding 50 purchases -50, so cash 200 becomes 200 - (-50) = 250.
		Purchase(-c);
		UpdateSelf();
	}



	public static void SpawnTextToCash(string text, Vector3 location){
		MoveToPosition move = s_spawnCashTemplate.GetComponent<MoveToPosition>();
		if(move){
			move.endPoint = s_cashLabel.transform;
		}
		UILabel label = s_spawnCashTemplate.GetComponent<UILabel>();
		if(label){
			label.text = text;
		}

		Vector3 viewportLocation = s_gameCamera.WorldToViewportPoint(location);

		Vector3 actualLocation = s_guiCamera.ViewportToWorldPoint(viewportLocation);

		GameObject cashText = (GameObject) Instantiate(s_spawnCashTemplate, actualLocation, s_spawnCashTemplate.transform.rotation);

		Vector3 scale = cashText.transform.localScale;
		Quaternion rot = cashText.transform.localRotation;
		cashText.transform.parent = s_SpawnerRoot;
		cashText.transform.localRotation = rot;
		cashText.transform.localScale = scale;
		cashText.SetActive(true);


	}
}

/*
 * Deactivates its object in Awake when bAwake is set, or in Start when bStart is set.
 */
using UnityEngine;

public class TurnOffOn : MonoBehaviour {
	public bool bAwake;
	public bool bStart;

	// Use this for initialization
	void Start () {
		if(bStart){
			gameObject.SetActive(false);
		}
	}

	void Awake(){
		if(bAwake){
			gameObject.SetActive(false);
		}
	}
}

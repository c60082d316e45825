/*
 * Slides the object from its start to endPoint's current position over fTransitionTime seconds, as
 * fLerp grows by deltaTime/fTransitionTime, then destroys it fDelayDestroy seconds after arriving.
 */
using UnityEngine;

public class MoveToPosition : MonoBehaviour {
	public Transform endPoint;

	private Vector3 startPoint;
	private float fLerp;
	public float fTransitionTime;
	public float fDelayDestroy;

	// Use this for initialization
	void Start () {
		startPoint = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		fLerp += Time.deltaTime/fTransitionTime;
		transform.position = Vector3.Lerp(startPoint,endPoint.position,fLerp);
		if(fLerp > 1f){
			Invoke("DestroySelf",fDelayDestroy);
		}
	}
	
	void DestroySelf(){
		Destroy(gameObject);
	}
}

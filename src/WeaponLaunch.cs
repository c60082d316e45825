/*
 * Homes in on one random collider among the player's children. On hitting it, spawns hit effects,
 * pays nCashOnComplete, plays its sound and sticks to what it hit. Sticking parents it to the hit
 * transform and removes its rigidbody and colliders so it rides along without further physics. It
 * is erased 10 to 20 seconds after sticking, or by the 60-second timer from Start, whichever fires
 * first.
 */
using UnityEngine;

public class WeaponLaunch : MonoBehaviour {

	public float fMoveSpeed = 1f;
	public GameObject[] spawnOnHit;

	public int nCashOnComplete;

	public GameObject player;

	bool bStuck;
	float fLerp;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		Collider[] colliders = player.GetComponentsInChildren<Collider>();
		// A player with no colliders leaves nothing to aim at, so the projectile removes itself.
		if(colliders.Length == 0){
			Destroy(gameObject);
			return;
		}
		player = colliders[Random.Range(0,colliders.Length)].gameObject;
		Invoke("EraseMe",60);
	}
	
	// Update is called once per frame
	void Update () {
		if(!bStuck && player){
			fLerp += Time.deltaTime;
			transform.LookAt(player.collider.bounds.center);
			transform.localPosition += transform.forward * fMoveSpeed * Time.deltaTime;
		}

	}

	void OnCollisionEnter(Collision col){
		if(bStuck){
			return;
		}

		if(col.gameObject == player){
			for(int i = 0; i < spawnOnHit.Length; ++i){
				Instantiate(spawnOnHit[i],col.contacts[0].point,spawnOnHit[i].transform.rotation);
			}
			UpdateCash.AddCash(nCashOnComplete);
			UpdateCash.SpawnTextToCash(nCashOnComplete.ToString(),col.contacts[0].point);
			audio.Play();

			bStuck = true;
			transform.parent = col.transform;
			Invoke("EraseMe",Random.Range(10f,20f));
			Destroy(rigidbody);
			Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();

			foreach(Collider c in colliders){
				Destroy(c);
			}
		}

	}

	void EraseMe(){
		Destroy(gameObject);
	}
}

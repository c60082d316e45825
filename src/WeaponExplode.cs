/*
 * After fWaitToDoForce seconds, pays nCash with floating text and spawns the explosion and sound
 * objects. It pushes each rigidbody within fRadius with an explosion force lifted by an upward
 * modifier of 3, then destroys itself.
 */
using UnityEngine;

public class WeaponExplode : MonoBehaviour {
	public float fForce;
	public float fRadius;
	public float fWaitToDoForce;
	public GameObject explodePref;
	public int nCash;

	float fWaitTime;

	public GameObject soundObject;

	// Use this for initialization
	void Start () {
		Invoke("Explode",fWaitToDoForce);
	}

	void Explode(){
		UpdateCash.AddCash(nCash);
		UpdateCash.SpawnTextToCash(nCash.ToString(),transform.position);
		Instantiate(explodePref,transform.position,transform.rotation);

		Collider[] colliders = Physics.OverlapSphere(transform.position,fRadius);
		
		foreach (Collider col in colliders){
			if(col.rigidbody){
				col.rigidbody.AddExplosionForce(fForce,transform.position,fRadius,3.0f);
			}
		}

		Instantiate(soundObject, transform.position, Quaternion.identity);

		Destroy(gameObject);

	}

}

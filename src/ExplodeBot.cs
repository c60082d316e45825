/*
 * Moves an enemy back and forth along x and blows it up when it touches the player or a car. Start
 * picks a random x from startX, turns it toward the player's side and caches the player's child
 * colliders. Update walks it forward and flips it at either minmax bound. OnCollisionEnter matches
 * the hit against those colliders, then against a Car on the hit's root. On a match it spawns the
 * explosion and spawnOnDeath prefabs, awards nCash and destroys the bot.
 */
using UnityEngine;

public class ExplodeBot : MonoBehaviour {
	public float[] startX;
	public float fSpeed = 5f;
	public GameObject explodePref;
	public Vector2 minmax;
	public int nCash;

	private Transform player;

	private Collider[] colliders;

	public GameObject[] spawnOnDeath;

	private bool bDestroyed;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		transform.position = new Vector3(
				startX[Random.Range(0,startX.Length)],	
				transform.position.y, 
				transform.position.z
		);

		// Turning 180 degrees about y when spawned right of the player points its forward
		// direction back toward the player.
		if(transform.position.x > player.position.x){
			transform.Rotate(0,180,0);
		}

		colliders = player.GetComponentsInChildren<Collider>();
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += transform.forward * Time.deltaTime * fSpeed;

		if(transform.position.x < minmax.x){
			transform.position = new Vector3(
					minmax.x,	
					transform.position.y, 
					transform.position.z
			);
			transform.Rotate(0,180,0);
		}
		else if(transform.position.x > minmax.y){
			transform.position = new Vector3(
					minmax.y,	
					transform.position.y, 
					transform.position.z
			);
			transform.Rotate(0,180,0);
		}
	}

	void OnCollisionEnter(Collision col){
		// The flag stops a second collision before the deferred Destroy takes effect from paying
		// out twice.
		if(bDestroyed){return;}
		foreach(Collider c in colliders){
			if(c == col.collider){
				Instantiate(explodePref,transform.position,transform.rotation);
				UpdateCash.AddCash(nCash);
				UpdateCash.SpawnTextToCash(nCash.ToString(),transform.position);
				for(int i = 0; i < spawnOnDeath.Length; ++i){
					Instantiate(spawnOnDeath[i],transform.position,transform.rotation);
				}
				Destroy(gameObject);
				bDestroyed = true;
				return;
			}
		}
		if(col.collider.transform.root.gameObject.GetComponent<Car>() != null){
			Instantiate(explodePref,transform.position,transform.rotation);
			UpdateCash.SpawnTextToCash(nCash.ToString(),transform.position);
			UpdateCash.AddCash(nCash);
			for(int i = 0; i < spawnOnDeath.Length; ++i){
				Instantiate(spawnOnDeath[i],transform.position,transform.rotation);
			}
			Destroy(gameObject);
			bDestroyed = true;
		}
	}
}

/*
 * On start, pays nCash, floats the amount as text from this position toward the cash label, and
 * spawns each spawnOnDeath prefab here.
 */
using UnityEngine;

public class Lightning : MonoBehaviour {
	public int nCash;

	private Transform player;

	public GameObject[] spawnOnDeath;

	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		

		UpdateCash.AddCash(nCash);
		UpdateCash.SpawnTextToCash(nCash.ToString(),transform.position);

	for(int i = 0; i < spawnOnDeath.Length; ++i){
				Instantiate(spawnOnDeath[i],transform.position,transform.rotation);
		}
	}
}

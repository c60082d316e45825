/*
 * A car crosses the scene from one side and pays out nCash when it leaves. Cars alternate sides
 * through a static flag shared by every Car. Each car drives along its forward axis until
 * fKillTime passes. If it first touches another Car or an ExplodeBot, it explodes and is removed
 * 0.3 s later, and it still pays its cash.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    public float fSpeed = 8.0f;
    public float fKillTime = 6.0f;

    /// <summary>
    /// Shared by every Car, so spawns alternate. The first Start flips it from true to false and
    /// uses the right edge.
    /// </summary>
    static bool bSpawnLeft = true;

    public float fLeftSide;
    public float fRightSide;

    public int nCash;

    public GameObject explosion;
    public GameObject explodeSound;
    public GameObject explodeSound2;

    bool bHit = false;
    // Use this for initialization
    void Start ()
    {
        bSpawnLeft = !bSpawnLeft;

        if (bSpawnLeft)
        {
            transform.position = new Vector3(fLeftSide, transform.position.y, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(fRightSide, transform.position.y, transform.position.z);
            // Right-side cars are turned 180 degrees, so moving along transform.forward in Update
            // takes them the opposite way from left-side cars.
            transform.Rotate(0, 180, 0);
        }

        Invoke("KillSelf", fKillTime);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!bHit)
        {
            transform.position += transform.forward * fSpeed * Time.deltaTime;
        }     
	}

    void KillSelf()
    {
        UpdateCash.AddCash(nCash);
        UpdateCash.SpawnTextToCash(nCash.ToString(), transform.position);
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider col)
    {
        if (bHit)
            return;

        // Checks the collider's root object, so a hit on any child part of another car or an
        // ExplodeBot counts.
        if (col.transform.root.gameObject.GetComponent<Car>() != null || col.transform.root.gameObject.GetComponent<ExplodeBot>() != null)
        {
            // Set before the delay so Update stops moving the car and later triggers are ignored
            // during the 0.3 s before removal.
            bHit = true;

            Instantiate(explosion, transform.position, transform.rotation);

            if (explodeSound) Instantiate(explodeSound, transform.position, Quaternion.identity);
            if (explodeSound2) Instantiate(explodeSound2, transform.position, Quaternion.identity);

            Invoke("DestroySelf", 0.3f);
        }
    }

    void DestroySelf()
    {
        KillSelf();
    }
}

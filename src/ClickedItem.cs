/*
 * Shop button for a spawnable item. Ownership is a PlayerPrefs flag keyed by the object's name. An
 * owned item is equipped through SceneManager's static fields and spawned near the player on each
 * click. An unowned one is bought and equipped when cash suffices. ClickedInScene does the
 * spawning and counts spawns toward an interstitial ad.
 */
using UnityEngine;

public class ClickedItem : MonoBehaviour
{
    public GameObject objToActiveOnClick;
    public int nPrice = 0;

    public UILabel priceLabel;

    public bool usePrefPosition = false;
    public bool usePrefZ = false;
    public bool usePrefY = false;

    /// <summary>
    /// (min, max) ranges for the random offset along the player's right and up axes, used when
    /// usePrefPosition is off.
    /// </summary>
    public Vector2 randomX = new Vector2(-12, 12);
    public Vector2 randomY = new Vector2(10, 12);

    void Awake()
    {
        priceLabel.text = "$" + nPrice;

        // Marks 1Arrow as owned on every wake, so it never needs buying.
        if (gameObject.name == "1Arrow")
        {
            PlayerPrefs.SetInt("1Arrow", 1);
        }

        if (gameObject.tag == "Weapon" && PlayerPrefs.GetInt(gameObject.name) > 0)
        {
            Equip();
        }
    }

    /// <summary>
    /// Overwrites whatever SceneManager had equipped with this item and its prefab.
    /// </summary>
    void Equip()
    {
        SceneManager.objectToSpawn = objToActiveOnClick;
        SceneManager.clickedItem = this;
    }

    void Clicked()
    {
        if (PlayerPrefs.GetInt(gameObject.name) > 0)
        {
            Equip();

            Transform player = GameObject.FindGameObjectWithTag("Player").transform;
            Vector3 point = objToActiveOnClick.transform.position;
            // With the default ranges, the point lands 12 units left to 12 units right of the
            // player and 10 to 12 units above.
            if (!usePrefPosition)
                point = player.position + player.right * Random.Range(randomX.x, randomX.y) + player.up * Random.Range(randomY.x, randomY.y);

            // Each flag restores one axis of the prefab's own position. For example, usePrefZ
            // keeps the prefab's depth while X and Y stay random.
            if (usePrefZ)
                point.z = objToActiveOnClick.transform.position.z;

            if (usePrefY)
                point.y = objToActiveOnClick.transform.position.y;


            ClickedInScene(point);
        }
        else if (UpdateCash.GetCash() >= nPrice)
        {
            UpdateCash.Purchase(nPrice);

            Equip();

            PlayerPrefs.SetInt(gameObject.name, 1);
        }
            
    }

    /// <summary>
    /// Public, so it can be called with a point other than the one Clicked computes. It applies the
    /// same position rules again.
    /// </summary>
    public void ClickedInScene(Vector3 point)
    {
        PPPromoBinding.triggerCustomEvent("SpawnObject");

        if (PlayerPrefs.GetInt("AdRemoval") <= 0)
        {
            // Counts up on each spawn while ads are on. On the 51st spawn the count is 51, which
            // exceeds 50, so it resets to 0, shows an interstitial and caches the next one.
            PlayerPrefs.SetInt("SpawnSceneItem", PlayerPrefs.GetInt("SpawnSceneItem") + 1);

            if (PlayerPrefs.GetInt("SpawnSceneItem") > 50)
            {
                PlayerPrefs.SetInt("SpawnSceneItem", 0);

                ChartboostAndroid.showInterstitial(null);
                ChartboostAndroid.cacheInterstitial(null);
            }
        }


        Vector3 spawn = objToActiveOnClick.transform.position;

        if (!usePrefPosition)
            spawn = point;

        if (usePrefZ)
            spawn.z = objToActiveOnClick.transform.position.z;

        if (usePrefY)
            spawn.y = objToActiveOnClick.transform.position.y;

        Instantiate(objToActiveOnClick, spawn, objToActiveOnClick.transform.rotation);
    }
}

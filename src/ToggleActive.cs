/*
 * Switches highlighting between two UITable groups. Start turns on the UISlicedSprite child of
 * each item in obj and turns it off in obj2. Each click reverses which group is lit, swaps the two
 * groups' world positions, and asks both tables to lay out again. MakeActive is a coroutine that
 * activates an object after a delay.
 */
using UnityEngine;
using System.Collections;

public class ToggleActive : MonoBehaviour
{
    public GameObject obj;
    public GameObject obj2;

    /// <summary>
    /// False means obj's sprites are lit. Each click flips it.
    /// </summary>
    bool bToggled = false;

    // Use this for initialization
    void Start ()
    {
        foreach (Transform t in obj.transform)
        {
            // Every direct child needs a child named UISlicedSprite, because the result of Find is
            // used without a check.
            t.Find("UISlicedSprite").gameObject.SetActive(true);
        }
        
        foreach (Transform t in obj2.transform)
        {
            t.Find("UISlicedSprite").gameObject.SetActive(false);
        }

        obj.gameObject.GetComponent<UITable>().repositionNow = true;
    }
    
    void OnClick()
    {
        bToggled = !bToggled;

        if (bToggled)
        {
            foreach (Transform t in obj.transform)
            {
                t.Find("UISlicedSprite").gameObject.SetActive(false);
            }

            foreach (Transform t in obj2.transform)
            {
                t.Find("UISlicedSprite").gameObject.SetActive(true);
            }

            // Both branches swap the positions, so every click trades the groups' places whatever
            // the state.
            Vector3 temp = obj.transform.position;
            obj.transform.position = obj2.transform.position;
            obj2.transform.position = temp;
        }
        else
        {
            foreach (Transform t in obj.transform)
            {
                t.Find("UISlicedSprite").gameObject.SetActive(true);
            }

            foreach (Transform t in obj2.transform)
            {
                t.Find("UISlicedSprite").gameObject.SetActive(false);
            }

            Vector3 temp = obj.transform.position;
            obj.transform.position = obj2.transform.position;
            obj2.transform.position = temp;
        }

        // Both tables lay out again after their children's sprites change.
        obj.gameObject.GetComponent<UITable>().repositionNow = true;
        obj2.gameObject.GetComponent<UITable>().repositionNow = true;
    }

    /// <summary>
    /// Activates ob after waitTime seconds, but only when started with StartCoroutine.
    /// </summary>
    IEnumerator MakeActive(float waitTime, GameObject ob)
    {
        yield return new WaitForSeconds(waitTime);
        ob.SetActive(true);
    }
}

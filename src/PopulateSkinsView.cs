/*
 * Builds the list of unlocked skins. Repopulate destroys the rows from the last fill, then gathers
 * textures: newly found skins first, then every Resources folder in skinsFolder. Skins in the
 * SkinsFree folder are flagged as owned. Populate clones the template for each skin whose
 * name-keyed pref is above zero, places the clone like the template, and asks the UITable to lay
 * out the rows again.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopulateSkinsView : MonoBehaviour
{
	public string[] skinsFolder;
	public GameObject template;
	public Renderer[] templateRenders;
	public ScrollViewObject templateScript;
    public UITable table;

	/// <summary>
	/// Clones from the last fill. Clear destroys them so a second Repopulate doesn't stack
	/// duplicates.
	/// </summary>
	List<GameObject> objects = new List<GameObject>();

    public void Repopulate()
    {
        //clear objects
        Clear();

        List<Texture2D[]> texs = new List<Texture2D[]>();

        // Newly found skins are added first, so they come before the folder skins in the list.
        texs.Add(FindNewSkins.newSkins.ToArray());

        foreach (string skinFolder in skinsFolder)
        {
            Texture2D[] tex2D = Resources.LoadAll<Texture2D>(skinFolder);

            // Every texture in SkinsFree is flagged as owned by name before filtering, so it
            // always passes the unlock check in Populate.
            if (skinFolder == "SkinsFree")
            {
                //make these deault prefs for unlock free skins
                foreach (Texture2D skin in tex2D)
                {
                    PlayerPrefs.SetInt(skin.name, 1);
                }
            }

            texs.Add(tex2D);
        }

        Populate(texs);
    }

    void Clear()
    {
        foreach (GameObject g in objects)
        {
            Destroy(g);
        }

        objects.Clear();
    }
    void Populate(List<Texture2D[]> texs)
    {
        foreach (Texture2D[] allSkins in texs)
        {
            foreach (Texture2D skin in allSkins)
            {
                //only show and add skins we have unlocked
                if (PlayerPrefs.GetInt(skin.name) <= 0)
                    continue;

                //create a new object
                templateScript.skin = skin;

                // templateScript.skin was set just above, so the clone's copy of that component
                // carries this skin when clicked.
                GameObject newObj = (GameObject)Instantiate(template);
                // Parented and placed exactly like the template so the UITable lays it out with
                // the others.
                newObj.transform.parent = template.transform.parent;
                newObj.transform.localPosition = template.transform.localPosition;
                newObj.transform.localScale = template.transform.localScale;
                newObj.transform.localRotation = template.transform.localRotation;
                // The template is switched off at the end of each fill, so clones made on a later
                // Repopulate start inactive and must be activated here.
                newObj.SetActive(true);

                //save to be cleared later
                objects.Add(newObj);

                //Set skin
                templateRenders = newObj.GetComponentsInChildren<Renderer>(true);

                foreach (Renderer r in templateRenders)
                {
                    for (int i = 0; i < r.materials.Length; i++)
                    {

                        // Create
                        r.materials[i] = new Material(r.materials[i].shader);
                        //Change value
                        r.materials[i].mainTexture = skin;
                    }
                }
            }
        }
        
        // Re-lays out the table's children now that rows were added or removed.
        table.repositionNow = true;
        template.SetActive(false);
    }

}

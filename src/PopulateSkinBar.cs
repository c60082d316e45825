/*
 * Fills a UI table with one shop item per texture under skinsPath in Resources by cloning
 * templateItem for each. It then removes the template and, 0.2 seconds later, repositions the
 * table and removes this component.
 */
using UnityEngine;

public class PopulateSkinBar : MonoBehaviour {
	public GameObject templateItem;
	public string skinsPath;

	// Use this for initialization
	void Start () {
		Object[] loadedTextures = Resources.LoadAll(skinsPath, typeof(Texture2D));
		ClickedSkin skinShopItem = templateItem.GetComponent<ClickedSkin>();

		GameObject skinObject = null;
		foreach(Object texture  in loadedTextures){
			Texture2D t = (Texture2D) texture;

			// The skin is set on the template just before cloning, so each clone carries its own
			// texture.
			skinShopItem.skin = t;
			skinObject = (GameObject) Instantiate(templateItem);
			skinObject.name = t.name;
			skinObject.transform.parent = transform;
			skinObject.transform.localScale = templateItem.transform.localScale;

			skinObject.transform.localRotation = templateItem.transform.localRotation;
			skinObject.transform.localPosition = templateItem.transform.localPosition;
		}

		Destroy(templateItem);

		Invoke("DestroySelf",0.2f);
	}

	void DestroySelf(){
		GetComponent<UITable>().Reposition();
		
		Destroy(this);
	}
}

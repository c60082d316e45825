/*
 * A click rebuilds the skins list through the linked PopulateSkinsView.
 */
using UnityEngine;

public class SkinsSelection : MonoBehaviour
{
	public string[] textureFolder;
	public PopulateSkinsView skinViewScript;

	void OnClick()
	{
		skinViewScript.Repopulate();
	}

}

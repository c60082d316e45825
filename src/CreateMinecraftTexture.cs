/*
 * Queues skins for the base class's capture loop and, when an item's turn comes without cached
 * loading, puts that skin on every material of each listed renderer.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateMinecraftTexture : ChangeRenderTextureSize
{
	public List<Texture2D> skins;
	public Renderer[] matsToChange;
	
	public void AddItemToList(Texture2D skin, string name)
	{
		skins.Add(skin);
		// The item's identifier is the skin's index in skins, so skins are only appended.
		AddItem(new QueueItem(skins.Count-1, name));
	}
	
	protected override void OnNextItem(QueueItem item)
	{
		if(bLoadCachedTextures)
			return;
		
		for(int i =0; i < matsToChange.Length; ++i)
		{
			for(int j =0; j < matsToChange[i].materials.Length; ++j)
			{
				matsToChange[i].materials[j].mainTexture = skins[item.uniqueIdentifier];
			}
		}
	}
}

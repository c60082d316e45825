/*
 * Fills the shared newSkins list in the background from random pages of a public user list. Each
 * pass fetches one page, takes one user name from it and downloads that user's skin. If a texture
 * arrives, it is added with point filtering and clamping; otherwise the loop tries another page
 * until the list holds numberSkins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FindNewSkins : MonoBehaviour
{
	/// <summary>
	/// Static, so gathered skins outlive this component and re-enabling it only tops the list up.
	/// </summary>
	public static List<Texture2D> newSkins = new List<Texture2D>();
	public int numberSkins = 100;
	
	void OnEnable()
	{
		print("new skins");
		StartCoroutine(GetSkinsRandom(numberSkins));
	}
	
	IEnumerator GetSkinsRandom(int number)
	{
		Texture2D iterTexture = null;
		while(newSkins.Count < numberSkins)
		{
			iterTexture = null;
			if(!iterTexture)
			{
				WWW url = new WWW("http://www.glizer.net/users/index.php?warned=0&search=0&start="+Random.Range(0,34000));
				yield return url;

				string html = url.text;
				List<string> names = new List<string>();
				for(int j = 0; j < 1; ++j)
				{
					int startIndex, endIndex;
					endIndex = html.IndexOf("</a></td><td></td><td>Warned");
					startIndex = endIndex;
					if(endIndex != -1)
					{
						// Scans back up to 200 characters from the marker for the '>' before the
						// name; with '>abc' ahead of the marker, i is 4 and the name starts three
						// characters back, giving 'abc'.
						for(int i = 0; i < 200; ++i)
						{
							if(html[endIndex-i] == '>')
							{
								startIndex = (endIndex - (i - 1));
								break;
							}
						}
						
						if(startIndex != endIndex)
						{
							names.Add(html.Substring(startIndex, endIndex-startIndex));
							html = html.Substring(endIndex + 30);
						}
					}
				}
				
				if(names.Count > 0)
				{
					string name = names[Random.Range(0,names.Count)];
					url = new WWW("http://skins.minecraft.net/MinecraftSkins/"+name+".png");
					yield return url;
					
					iterTexture = ApplySkin(name, url);
				}
			}
			if(iterTexture)
			{
				iterTexture.filterMode = FilterMode.Point;
				iterTexture.wrapMode = TextureWrapMode.Clamp;
				
				newSkins.Add(iterTexture);
			}
		}
	}

	Texture2D ApplySkin(string name, WWW url)
	{
		if(!string.IsNullOrEmpty(name))
		{
		}
		else
		{
			return null;
		}
		
		// url.texture builds a new texture on each read, so it is read once.
		Texture2D skin;
		if(string.IsNullOrEmpty(url.error) && (skin = url.texture) != null)
		{
			return skin;
		}
		else
		{
			return null;
		}
	}
}

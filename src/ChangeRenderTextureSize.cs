using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Pairs a queued render request with the file name its PNG is cached under.
/// </summary>
public class QueueItem
{
	public int uniqueIdentifier;
	public string imageName;
	public QueueItem(int id, string name)
	{
		this.uniqueIdentifier = id;
		this.imageName = name;
	}
}
/// <summary>
/// Works through a queue of items, turning each into a texture. The texture is either loaded from
/// Resources or captured from this camera's render. TextureCreated is raised once per item.
/// </summary>
public class ChangeRenderTextureSize : MonoBehaviour
{
	public static string path = string.Empty;
	public bool bLoadCachedTextures;
	int counter;
	
	public event System.Action<ChangeRenderTextureSize , Texture2D, QueueItem > TextureCreated;
	
	void Awake()
	{
		// Set in Awake so static lookups and subclasses have the folder before any Start runs.
		path = Application.persistentDataPath+"/";
		bLoadCachedTextures = true;
	}
	
	private void Start()
	{
		StartCoroutine(NextUpdate(waitTime));	
		// The camera stays off until an item needs rendering; OnPostRender only fires while it is
		// enabled.
		GetComponent<Camera>().enabled = false;
	}
	
	public float fScreenPercentX = 1.0f;
	public float fScreenPercentY = 1.0f;
	
	protected System.Collections.Generic.List<QueueItem> queue = new System.Collections.Generic.List<QueueItem>();
	
	[HideInInspector]
	public float waitTime = 0.25f; 
	
	protected void AddItem(QueueItem item)
	{
		queue.Add(item);
	}
	
	/// <summary>
	/// Handles the head of the queue after the wait. With an empty queue it waits again, so an item
	/// added later is still handled.
	/// </summary>
	IEnumerator NextUpdate(float wait)
	{
		yield return new WaitForSeconds(wait);
		
		if(queue.Count > 0)
		{
			QueueItem item = queue[0];
			// When bLoadCachedTextures is set, every item takes this branch whether or not the
			// file exists.
			if(File.Exists(path+item.imageName) || bLoadCachedTextures)
			{
				TextureFound(item);
				queue.RemoveAt(0);
				// Cached items follow each other quickly: 0.25 * 0.1 = 0.025 s apart.
				StartCoroutine(NextUpdate(waitTime*0.1f));
			}
			else
			{
				OnNextItem(item);
				GetComponent<Camera>().enabled = true;
			}
		}
		else
		{
			StartCoroutine(NextUpdate(waitTime));
		}
	}
	
	protected virtual void OnNextItem(QueueItem item){}
	
	
	void TextureFound(QueueItem item)
	{
		Texture2D tex = LoadTexture(item.imageName, fScreenPercentX, fScreenPercentY);
		if(TextureCreated != null)
			TextureCreated(this, tex, item);
	}
	
	void OnPostRender()
	{
		if(!bLoadCachedTextures)
		{
			// Create a new texture with the width and height of the screen
			Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
			// Read the pixels in the Rect starting at 0,0 and ending at the screen's width and height
			texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			texture.Apply();
			
			texture.filterMode = FilterMode.Point;
			
			// Halves while both halves still reach the target. For example, 1024 wide with a
			// target of 256 becomes 512, then 256.
			while((texture.width * 0.5f) >= (Screen.width * fScreenPercentX) && 
				(texture.height * 0.5f) >= (Screen.height * fScreenPercentY))
			{
				Texture2D downSized = new Texture2D((int)(texture.width * 0.5f), 
					(int)(texture.height * 0.5f));
				downSized.filterMode = FilterMode.Point;

				for(int i=0; i < downSized.width; i++)
				{
					for(int j=0; j < downSized.height; j++)
					{
						downSized.SetPixel(i, j, texture.GetPixelBilinear((i*2.0f/texture.width), (j*2.0f/texture.height)));
					}
				}
				downSized.Apply();
				Destroy(texture);
				texture = downSized;
			}
			
			byte[] bytes = texture.EncodeToPNG();
			// Runs before RemoveAt so queue[0] is still the item that was rendered.
			File.WriteAllBytes (path+queue[0].imageName, bytes);
		
			if(TextureCreated != null)
				TextureCreated(this, texture , queue[0]);
			
			queue.RemoveAt(0);
			GetComponent<Camera>().enabled = false;
			StartCoroutine(NextUpdate(waitTime));
		}	
	}

	public static bool TextureFound(string name)
	{
		return (File.Exists(path+name));
	}
	
	public static Texture2D GetTexture(string name, float percX, float percY)
	{
		if(TextureFound(name))
		{
			return LoadTexture(name, percX, percY);	
		}
		else
		{
			return null;	
		}
	}
	
	static Texture2D LoadTexture(string name, float percX  ,float percY)
	{
		// Drops the last four characters (the extension, e.g. ".png") because Resources.Load takes
		// names without one.
		return (Texture2D)Resources.Load("Textures/Cache/"+ name.Substring(0,name.Length-4),typeof(Texture2D));
	}
}

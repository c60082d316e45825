using UnityEngine;
using System.IO;

public class UpdateCharacterSkin : MonoBehaviour
{
    public static Texture2D arms;
    public static Texture2D body;
    public static Texture2D head;
    public static Texture2D helmet;
    public static Texture2D legs;

    public Material[] charMats;

    public static Texture2D finalTexture;

    public static string skinName;
    public static string skinPath;
    public static string skinFullLocation;

    public Texture2D defaultSkin;
    //pixel regions (x, y, width, height) copied for each skin part
    Vector4[] armPixels = new Vector4[] { new Vector4(40, 16, 16, 16) };

    Vector4[] bodyPixels = new Vector4[] { new Vector4(16, 16, 24, 16) };

    Vector4[] headPixels = new Vector4[] { new Vector4(0, 0, 32, 16) };

    Vector4[] helmetPixels = new Vector4[] { new Vector4(32, 0, 32, 16) };

    Vector4[] legsPixels = new Vector4[] { new Vector4(0, 16, 16, 16) };

    void Awake()
    {
        skinPath = Application.persistentDataPath;
        skinName = "characterSkin3.png";
        skinFullLocation = skinPath + "/" + skinName;

        if (File.Exists(skinFullLocation))
        {
            // File exists, load it.
            byte[] fileData = File.ReadAllBytes(skinFullLocation);
            finalTexture = new Texture2D(charMats[0].mainTexture.width, charMats[0].mainTexture.height, TextureFormat.ARGB32, false);
            finalTexture.LoadImage(fileData);
            finalTexture.Apply();
        }
        else
        {
            // File does not exist, create it.
            finalTexture = new Texture2D(charMats[0].mainTexture.width, charMats[0].mainTexture.height, TextureFormat.ARGB32, false);
            finalTexture.SetPixels(((Texture2D)charMats[0].mainTexture).GetPixels());

            finalTexture.Apply();
        }

        arms = finalTexture;
        body = finalTexture;
        head = finalTexture;
        helmet = finalTexture;
        legs = finalTexture;

        UpdateSkin();
    }

    void OnApplicationQuit()
    {
        //reset to the default skin
        foreach (Material m in charMats)
        {
            m.mainTexture = defaultSkin;
        }
    }

    void ChangedSkin()
    {
        finalTexture = new Texture2D(charMats[0].mainTexture.width, charMats[0].mainTexture.height, TextureFormat.ARGB32, false);
        finalTexture.SetPixels(((Texture2D)charMats[0].mainTexture).GetPixels());

        finalTexture.Apply();

        arms = finalTexture;
        body = finalTexture;
        head = finalTexture;
        helmet = finalTexture;
        legs = finalTexture;

        UpdateSkin();
    }

	public void UpdateSkin()
	{
		ApplyArms();
		ApplyBody();
		ApplyHead();
		ApplyHelmet();
		ApplyLegs();

        finalTexture.filterMode = FilterMode.Point;
		finalTexture.Apply();

        // Encode texture into PNG
        byte[] bytes = finalTexture.EncodeToPNG();

        // Save the skin to disk
        File.WriteAllBytes(skinFullLocation, bytes);

        foreach (Material m in charMats)
        {
            m.mainTexture = finalTexture;
        }

        //so the menu knows we changed skins
        PlayerPrefs.SetInt("SkinIsLocal", 0);
	}

	void ApplyArms()
	{
		if (arms == null)
			return;

		foreach (Vector4 v in armPixels)
		{
			//pixels are saved YUP not YDown!,so you have to minus the entire size  - v.y height and the blocks size height
			//heightCurrent - pixelAdjusteY - sizeOfBlock
			finalTexture.SetPixels((int)v.x, 
				finalTexture.height - (int)v.y - (int)v.w,
				(int)v.z,
				(int)v.w,
				arms.GetPixels((int)v.x,
					finalTexture.height - (int)v.y - (int)v.w,
				    (int)v.z,
				    (int)v.w));
		}
	}

	void ApplyBody()
	{
		if (body == null)
			return;

		foreach (Vector4 v in bodyPixels)
		{
			//pixels are saved YUP not YDown!,so you have to minus the entire size  - v.y height and the blocks size height
			//heightCurrent - pixelAdjusteY - sizeOfBlock
			finalTexture.SetPixels((int)v.x, 
				finalTexture.height - (int)v.y - (int)v.w,
				(int)v.z,
				(int)v.w,
				body.GetPixels((int)v.x,
					finalTexture.height - (int)v.y - (int)v.w,
				    (int)v.z,
				    (int)v.w));
		}
	}

	void ApplyHead()
	{
		if (head == null)
			return;

		foreach (Vector4 v in headPixels)
		{
			//pixels are saved YUP not YDown!,so you have to minus the entire size  - v.y height and the blocks size height
			//heightCurrent - pixelAdjusteY - sizeOfBlock
			finalTexture.SetPixels((int)v.x, 
				finalTexture.height - (int)v.y - (int)v.w,
				(int)v.z,
				(int)v.w,
				head.GetPixels((int)v.x,
					finalTexture.height - (int)v.y - (int)v.w,
				    (int)v.z,
				    (int)v.w));
		}
	}

	void ApplyHelmet()
	{
		if (helmet == null)
			return;

		foreach (Vector4 v in helmetPixels)
		{
			//pixels are saved YUP not YDown!,so you have to minus the entire size  - v.y height and the blocks size height
			//heightCurrent - pixelAdjusteY - sizeOfBlock
			finalTexture.SetPixels((int)v.x, 
				finalTexture.height - (int)v.y - (int)v.w,
				(int)v.z,
				(int)v.w,
				helmet.GetPixels((int)v.x,
					finalTexture.height - (int)v.y - (int)v.w,
				    (int)v.z,
				    (int)v.w));
		}
	}

	void ApplyLegs()
	{
		if (legs == null)
			return;

		foreach (Vector4 v in legsPixels)
		{
			//pixels are saved YUP not YDown!,so you have to minus the entire size  - v.y height and the blocks size height
			//heightCurrent - pixelAdjusteY - sizeOfBlock
			finalTexture.SetPixels((int)v.x, 
				finalTexture.height - (int)v.y - (int)v.w,
				(int)v.z,
				(int)v.w,
				legs.GetPixels((int)v.x,
					finalTexture.height - (int)v.y - (int)v.w,
				    (int)v.z,
				    (int)v.w));
		}
	}


}

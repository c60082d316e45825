/*
 * Tests the skin shop, the list of unlocked skins, the skin editor and the thumbnail queue.
 * UserData writes a temporary data folder holding two shop skins, one free skin and one cached 8×8
 * thumbnail, and each test starts the scene on it. Png writes with BigGustave, which counts rows
 * from the top. Unity's GetPixels counts from the bottom, so PNG row 0 of a 32-high image is index
 * 31 * 64. Colours use only 0 and 255, so IsRed can compare exactly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigGustave;
using UnityEngine;
using Xunit;

public class SkinTests {
	static readonly Pixel Red = new Pixel(255, 0, 0, 255, false), Green = new Pixel(0, 255, 0, 255, false);

	// A PNG of the user's own; (x, y) counted from its top left.
	static void Png(string file, int w, int h, System.Func<int, int, Pixel> color) {
		PngBuilder png = PngBuilder.Create(w, h, true);
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++) png.SetPixel(color(x, y), x, y);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, png.Save());
	}

	static string UserData() {
		string data = Directory.CreateTempSubdirectory().FullName;
		Png(data + "/Resources/Skins/Red.png", 64, 32, (x, y) => Red);
		Png(data + "/Resources/Skins/Blue.png", 64, 32, (x, y) => new Pixel(0, 0, 255, 255, false));
		Png(data + "/Resources/SkinsFree/Free.png", 64, 32, (x, y) => Green);
		Png(data + "/Resources/Textures/Cache/Alex.png", 8, 8, (x, y) => Green);
		return data;
	}

	static bool IsRed(Color c) { return c.r == 1 && c.g == 0; }

	[Fact]
	public void TheSkinShopListsEachPngAndSellsIt() {
		Game.Start(null, UserData());
		// Shop entries are built after start, and 0.3 s lets that finish. The SkinItem template
		// must be gone, and each entry is named after its file.
		Game.Do("wait 0.3");
		Assert.Null(Game.Find("SkinItem"));
		GameObject red = Game.Find("Red");
		// Red is expected as the first entry, at y -1.
		Assert.Equal(-1, red.transform.localPosition.y);
		Assert.Equal("$100", red.transform.Find("SkinPrice").GetComponent<UILabel>().text);
		Texture2D skin = (Texture2D)red.GetComponentsInChildren<Renderer>()[0].material.mainTexture;
		Assert.True(IsRed(skin.GetPixels()[0]));
		// 150 - 100 leaves 50. Blue then costs more than that, and clicking the owned Red again
		// charges nothing.
		UpdateCash.SetCash(150);
		Game.Do("send Red Clicked");
		Assert.Equal(50, UpdateCash.GetCash());
		Assert.Equal(1, PlayerPrefs.GetInt("Red"));
		Assert.Same(skin, Game.Get<UpdateCharacterSkin>("Character").charMats[0].mainTexture);
		// The bought skin must also go to the static legs texture.
		Assert.Same(skin, UpdateCharacterSkin.legs);
		Game.Do("send Blue Clicked", "send Red Clicked");
		Assert.Equal(50, UpdateCash.GetCash());
		Assert.Equal(0, PlayerPrefs.GetInt("Blue"));
	}

	[Fact]
	public void TheUnlockedListShowsOnlyUnlockedSkinsEachOnItsOwnMaterial() {
		Game.Start(null, UserData());
		FindNewSkins.newSkins.Clear();
		// Opening the list marks the free skin unlocked and clones one entry per unlocked skin.
		// Red and Blue are still locked.
		Game.Do("send SkinsButton OnClick");
		Assert.Equal(1, PlayerPrefs.GetInt("Free"));
		Renderer shown = Game.Find("SkinEntry(Clone)").GetComponentsInChildren<Renderer>()[0];
		Assert.Equal("Free", shown.material.mainTexture.name);
		// Each clone gets its own material, so the shared model's material keeps no texture.
		Assert.Null(Game.Find("EntryModel").GetComponent<Renderer>().material.mainTexture);
		Assert.False(Game.Find("SkinEntry").activeInHierarchy);
		Assert.Null(Game.Find("SkinEntry(Clone)#2"));
		// Once Red is unlocked, reopening must give exactly two clones.
		PlayerPrefs.SetInt("Red", 1);
		Game.Do("send SkinsButton OnClick");
		Assert.True(Game.Find("SkinEntry(Clone)#2").activeInHierarchy);
		Assert.Null(Game.Find("SkinEntry(Clone)#3"));
	}

	[Fact]
	public void TheEditorStartsFromTheSavedSkinAndCopiesEachPartToItsPlace() {
		string save = Directory.CreateTempSubdirectory().FullName;
		// A saved skin whose top-left pixel is green. That pixel is GetPixels index 31 * 64, which
		// the editor must show at start.
		Png(save + "/characterSkin3.png", 64, 32, (x, y) => x == 0 && y == 0 ? Green : Red);
		Game.Start(save, UserData());
		Assert.Equal(1, UpdateCharacterSkin.finalTexture.GetPixels()[31 * 64].g);
		// Rectangles in PNG coordinates from the top left. For example, BODY covers x 16 to 39 and
		// y 16 to 31.
		var parts = new Dictionary<eSkinPartType, (int x, int y, int w, int h)> {
			{ eSkinPartType.HEAD, (0, 0, 32, 16) }, { eSkinPartType.HELMET, (32, 0, 32, 16) },
			{ eSkinPartType.LEGS, (0, 16, 16, 16) }, { eSkinPartType.BODY, (16, 16, 24, 16) },
			{ eSkinPartType.ARMS, (40, 16, 16, 16) } };
		ScrollViewObject entry = Game.Get<ScrollViewObject>("SkinEntry");
		Material mat = Game.Get<UpdateCharacterSkin>("Character").charMats[0];
		// Both 64×32 and 64×64 all-red sources are tried. Each part starts from a blank character
		// texture, so the saved file must be red only inside that part's rectangle.
		foreach (int size in new[] { 32, 64 }) {
			entry.skin = new Texture2D(64, size);
			entry.skin.SetPixels(Enumerable.Repeat(new Color(1, 0, 0), 64 * size).ToArray());
			foreach (var part in parts) {
				mat.mainTexture = new Texture2D(64, size);
				// ChangedSkin makes the editor take the blank texture as its base before the part
				// is copied.
				Game.Find("Character").SendMessage("ChangedSkin");
				entry.partType = part.Key;
				// The click must clear SkinIsLocal, so it is set again before each one.
				PlayerPrefs.SetInt("SkinIsLocal", 1);
				entry.gameObject.SendMessage("OnClick");
				Png saved = BigGustave.Png.Open(File.ReadAllBytes(save + "/characterSkin3.png"));
				var (x, y, w, h) = part.Value;
				for (int j = 0; j < size; j++)
					for (int i = 0; i < 64; i++)
						Assert.Equal(i >= x && i < x + w && j >= y && j < y + h, saved.GetPixel(i, j).R == 255);
				Assert.Same(UpdateCharacterSkin.finalTexture, mat.mainTexture);
				Assert.Equal(0, PlayerPrefs.GetInt("SkinIsLocal"));
			}
		}
		Game.Do("quit");
		// Quitting restores the default skin.
		Assert.Same(Game.Get<UpdateCharacterSkin>("Character").defaultSkin, mat.mainTexture);
	}

	[Fact]
	public void TheThumbnailQueueMakesEachItemInOrderWheneverItIsAdded() {
		Game.Start(null, UserData());
		CreateMinecraftTexture maker = Game.Get<CreateMinecraftTexture>("ThumbnailMaker");
		var made = new List<(string, Texture2D)>();
		maker.TextureCreated += (sender, texture, item) => made.Add((item.imageName, texture));
		// The queue's work from startup is allowed to finish before items are added.
		Game.Do("wait 1");
		// Alex.png is in the cache folder, so its 8×8 image is returned as is. Missing.png is not,
		// and gives null.
		maker.AddItemToList(new Texture2D(64, 32), "Alex.png");
		maker.AddItemToList(new Texture2D(64, 32), "Missing.png");
		Game.Do("wait 0.5");
		Assert.Equal(new[] { "Alex.png", "Missing.png" }, made.Select(m => m.Item1));
		Assert.Equal(8, made[0].Item2.width);
		Assert.Null(made[1].Item2);
		// GetTexture gives null until a file of that name exists in the save folder. Once one
		// does, even an empty one, it returns the 8-wide cached image.
		Assert.Null(ChangeRenderTextureSize.GetTexture("Alex.png", 1, 1));
		File.WriteAllBytes(Game.Save + "/Alex.png", new byte[0]);
		Assert.Equal(8, ChangeRenderTextureSize.GetTexture("Alex.png", 1, 1).width);

		// With caching off, the item is rendered. The model wears the skin, and the thumbnail is
		// 1024×768 scaled by the percent, so 0.25 gives 256×192. It is also saved as a PNG of that
		// width.
		maker.bLoadCachedTextures = false;
		foreach (float percent in new[] { 0.5f, 0.25f }) {
			maker.fScreenPercentX = maker.fScreenPercentY = percent;
			Texture2D skin = new Texture2D(64, 32);
			maker.AddItemToList(skin, "thumb" + percent + ".png");
			Game.Do("wait 0.5");
			Assert.Same(skin, Game.Find("ThumbnailModel").GetComponent<Renderer>().material.mainTexture);
			Texture2D thumb = made.Last().Item2;
			Assert.Equal(((int)(1024 * percent), (int)(768 * percent)), (thumb.width, thumb.height));
			Assert.Equal(thumb.width, BigGustave.Png.Open(File.ReadAllBytes(Game.Save + "/thumb" + percent + ".png")).Width);
		}
	}
}

/*
 * Tests the skin loader, which fetches a skin by name or at random, and the new-skin finder, which
 * keeps fetching. All web traffic goes through Web.Answer, a function from each requested URL to
 * the bytes the local proxy returns, where null gives a 404. Each test starts a fresh scene, sets
 * an answer function and drives the UI with Game.Do commands. The waits between commands let the
 * downloads finish. It then reads the texture on the character's first material, where the marked
 * pixel of Skin shows which download was applied.
 */
using System.Linq;
using System.Text;
using BigGustave;
using UnityEngine;
using Xunit;

public class DownloadTests {
	const string Skins = "http://skins.minecraft.net/MinecraftSkins/";
	const string Listing = "<tr><td><a href=\"u\">Dinnerbone</a></td><td></td><td>Warned</td></tr>";

	static byte[] Skin(byte red) {
		// Builds a 64×32 image with alpha. Only pixel (0, 0), counted from the top left, is set,
		// so its red value marks which download was used.
		PngBuilder png = PngBuilder.Create(64, 32, true);
		png.SetPixel(new Pixel(red, 0, 0, 255, false), 0, 0);
		return png.Save();
	}

	static Texture Shown() { return Game.Get<LoadSkin>("LoadSkin").charMats[0].mainTexture; }

	// The loader's purchase, which only a test may complete; CheckUnlocked looks every 1 to 1.5 s.
	static void Unlock() {
		// The 2 s wait is longer than the longest gap between checks, so the lock object is
		// already hidden when the assert runs.
		PlayerPrefs.SetInt("LoadSkin", 1);
		Game.Do("wait 2");
		Assert.False(Game.Find("LoadSkinLock").activeInHierarchy);
	}

	[Fact]
	public void ASkinLoadsByNameAndAFailedOneShowsTheError() {
		Game.Start();
		Texture before = Shown();
		// Notch gets a valid PNG and Text gets bytes that are not an image. Any other name, such
		// as Nobody, gets null and so a 404.
		Web.Answer = url => url == Skins + "Notch.png" ? Skin(200) : url == Skins + "Text.png" ? Encoding.ASCII.GetBytes("hello") : null;
		Game.Do("type Username Notch", "send LoadSkin Clicked", "wait 0.5");
		// Until Unlock runs, a click must leave the shown texture untouched.
		Assert.Same(before, Shown());
		Unlock();
		Game.Do("send LoadSkin Clicked", "wait 0.5");
		Texture2D notch = (Texture2D)Shown();
		// PNG row 0 is the top row, but GetPixels starts at the bottom row. In a 64×32 texture
		// that pixel is therefore index 31 * 64 = 1984. 200/255 ≈ 0.784 is compared to 3 places.
		Assert.Equal(200 / 255f, notch.GetPixels()[31 * 64].r, 3);
		Assert.Equal(FilterMode.Point, notch.filterMode);
		Assert.False(Game.Find("LoadError").activeInHierarchy);
		// Both a 404 and a non-image body must show LoadError and keep the previous skin. The
		// panel is hidden again so the next name can be seen to raise it.
		foreach (string name in new[] { "Nobody", "Text" }) {
			Game.Do("type Username " + name, "send LoadSkin Clicked", "wait 0.5");
			Assert.True(Game.Find("LoadError").activeInHierarchy);
			Assert.Same(notch, Shown());
			Game.Find("LoadError").SetActive(false);
		}
		Game.Get<UILabel>("Username").text = "";
		Game.Do("send LoadSkin Clicked", "wait 0.5");
		Assert.False(Game.Find("LoadError").activeInHierarchy);
		// Quitting is expected to restore the texture that was shown before any download.
		Game.Do("quit");
		Assert.Same(before, Shown());
	}

	[Theory]
	[InlineData("<title>Skins - Player: Jeb</title>", "Jeb")]
	[InlineData("<title>Skins</title>", "Dinnerbone")]
	[InlineData("<title>Skins - Player: Gone</title>", "Dinnerbone")]
	public void ARandomPlayerIsReadFromThePageOrElseFromTheListing(string page, string loaded) {
		Game.Start();
		Unlock();
		Web.Answer = url => url.Contains("random") ? Encoding.ASCII.GetBytes(page)
			: url.Contains("users") ? Encoding.ASCII.GetBytes(Listing)
			: url == Skins + "Jeb.png" || url == Skins + "Dinnerbone.png" ? Skin(100) : null;
		Game.Do("send LoadSkin ClickedRandom", "wait 1");
		Assert.Equal(loaded, Game.Text("Username"));
		Assert.Equal(100 / 255f, ((Texture2D)Shown()).GetPixels()[31 * 64].r, 3);
	}

	[Fact]
	public void NewSkinsAreFetchedUntilThereAreEnoughAndFailuresAreTriedAgain() {
		Game.Start();
		// newSkins is static and outlives a test, so it is emptied before and after.
		FindNewSkins.newSkins.Clear();
		// Game.Start leaves NewSkins off, so turning it on here is what starts the fetching.
		Game.Find("NewSkins").SetActive(true);
		int pages = 0;
		// Odd-numbered listing requests get a 404 and even ones get the row. Two skins therefore
		// need requests 1 to 4, which is why pages >= 4.
		Web.Answer = url => url.Contains("users") ? (++pages % 2 == 0 ? Encoding.ASCII.GetBytes(Listing) : null)
			: url == Skins + "Dinnerbone.png" ? Skin(50) : null;
		// Polls for up to 100 × 0.1 s = 10 s and stops once two skins exist. The extra 0.5 s shows
		// the list does not grow past two.
		for (int i = 0; i < 100 && FindNewSkins.newSkins.Count < 2; i++) Game.Do("wait 0.1");
		Game.Do("wait 0.5");
		Assert.Equal(2, FindNewSkins.newSkins.Count);
		Assert.True(pages >= 4);
		Assert.All(FindNewSkins.newSkins, t => Assert.Equal((FilterMode.Point, TextureWrapMode.Clamp), (t.filterMode, t.wrapMode)));
		FindNewSkins.newSkins.Clear();
	}
}

/*
 * Tests the wallet and the item shop through labels and prefs. A first start gives 500 and a
 * restart on the same save keeps the cash. Buying equips an item and a further click spawns it
 * near the player. Past 50 spawns an interstitial shows unless ads are removed.
 */
using UnityEngine;
using Xunit;

public class WalletAndShopTests {
	[Fact]
	public void FirstStartGives500AndASecondStartKeepsTheCash() {
		Game.Start();
		Assert.Equal("$500", Game.Text("CashLabel"));
		// Bomb costs 100.
		Game.Do("send Bomb Clicked");
		Assert.Equal("$400", Game.Text("CashLabel"));
		UpdateCash.AddCash(50);
		Assert.Equal("$450", Game.Text("CashLabel"));
		Game.Start(Game.Save);
		Assert.Equal("$450", Game.Text("CashLabel"));
		Assert.Equal(450, PlayerPrefs.GetInt("CurrentCash"));
	}

	[Fact]
	public void BuyingEquipsAndAnOwnedItemSpawnsNearThePlayer() {
		Game.Start();
		Assert.Equal(Game.Find("ArrowTemplate"), SceneManager.objectToSpawn);
		// 50 is too little, so nothing is charged and nothing is owned.
		UpdateCash.SetCash(50);
		Game.Do("send Bomb Clicked");
		Assert.Equal(50, UpdateCash.GetCash());
		Assert.Equal(0, PlayerPrefs.GetInt("Bomb"));
		UpdateCash.SetCash(500);
		Game.Do("send Bomb Clicked");
		Assert.Equal(400, UpdateCash.GetCash());
		Assert.Equal(1, PlayerPrefs.GetInt("Bomb"));
		Assert.Equal(Game.Find("BombTemplate"), SceneManager.objectToSpawn);
		Assert.Equal(Game.Get<ClickedItem>("Bomb"), SceneManager.clickedItem);
		Assert.Null(Game.Find("BombTemplate(Clone)"));
		// Now that the bomb is owned, the click spawns it for free and counts the spawn.
		Game.Do("send Bomb Clicked");
		Vector3 spawned = Game.Find("BombTemplate(Clone)").transform.position;
		Assert.InRange(spawned.x, -12, 12);
		Assert.InRange(spawned.y, 13, 15);
		Assert.Equal(400, UpdateCash.GetCash());
		Assert.Equal(1, PlayerPrefs.GetInt("SpawnSceneItem"));
		Game.Start(Game.Save);
		Assert.Equal(Game.Find("BombTemplate"), SceneManager.objectToSpawn);
	}

	[Fact]
	public void PrefPositionKeepsTheTemplatesOwnAxes() {
		Game.Start();
		UpdateCash.SetCash(1000);
		Game.Do("send Lightning Clicked", "send Lightning Clicked");
		Vector3 bolt = Game.Find("BoltTemplate(Clone)").transform.position;
		// The bolt's y of 8 comes from its template, not from the camera, which stands elsewhere.
		Assert.Equal(8, bolt.y, 3);
		Assert.NotEqual(8, Game.Find("Main Camera").transform.position.y);
	}

	[Fact]
	public void Past50SpawnsAnInterstitialShowsAndTheCountStartsAgain() {
		Game.Start();
		PlayerPrefs.SetInt("SpawnSceneItem", 50);
		// One spawn past 50 shows the interstitial and resets the count to 0.
		Game.Do("send 1Arrow Clicked");
		Assert.Contains("chartboost: show interstitial", Game.Log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("SpawnSceneItem"));
		PlayerPrefs.SetInt("AdRemoval", 1);
		// With AdRemoval set, the count is expected to stay at 0.
		Game.Do("send 1Arrow Clicked");
		Assert.Equal(0, PlayerPrefs.GetInt("SpawnSceneItem"));
	}
}

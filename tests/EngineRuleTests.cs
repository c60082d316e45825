/*
 * Each test starts a fresh scene and checks an engine rule through what the scripts leave behind:
 * a clone's position, prefs, cash or log text. The rules checked are how SendMessage passes a
 * value, how long Invoke waits, what a destroyed object compares as, and where Instantiate points
 * references inside a copy.
 */
using UnityEngine;
using Xunit;

// The engine's rules that the game's scripts rest on, seen through those scripts.
public class EngineRuleTests {
	[Fact]
	public void SendMessagePassesItsValueOnlyToAMethodThatTakesOne() {
		Game.Start();
		Game.Find("Main Camera").SendMessage("ClickedInScene", new Vector3(3, 4, 5), SendMessageOptions.RequireReceiver);
		Assert.Equal(new Vector3(3, 4, 5), Game.Find("ArrowTemplate(Clone)").transform.position);
		// Clicked on Bomb takes no parameter, so the 7 is dropped and the purchase still goes
		// through.
		Game.Find("Bomb").SendMessage("Clicked", 7, SendMessageOptions.RequireReceiver);
		Assert.Equal(1, PlayerPrefs.GetInt("Bomb"));
		Game.Find("Bomb").SendMessage("NoSuchMethod");
		Assert.Contains("NoSuchMethod has no receiver", Game.Log.ToString());
	}

	[Fact]
	public void InvokeWaitsItsTimeAndDestroyMakesTheObjectNull() {
		Game.Start();
		// The first click buys the bomb and the second spawns it. Its effect must land after 0.8 s
		// but by 1.1 s, paying 20 (400 to 420).
		Game.Do("send Bomb Clicked", "send Bomb Clicked");
		GameObject bomb = Game.Find("BombTemplate(Clone)");
		Game.Do("wait 0.8");
		Assert.True(bomb);
		Assert.Equal(400, UpdateCash.GetCash());
		Game.Do("wait 0.3");
		Assert.False(bomb);
		// A destroyed object is false as a bool and also equal to null.
		Assert.True(bomb == null);
		Assert.Equal(420, UpdateCash.GetCash());
	}

	[Fact]
	public void InstantiatePointsTheCopysInnerReferencesAtTheCopy() {
		Game.Start();
		GameObject item = Game.Find("Bomb");
		GameObject copy = (GameObject)Object.Instantiate(item);
		ClickedItem clicked = copy.GetComponent<ClickedItem>();
		Assert.Same(copy.transform.Find("Price").gameObject, clicked.priceLabel.gameObject);
		Assert.NotSame(item.GetComponent<ClickedItem>().priceLabel, clicked.priceLabel);
		// objToActiveOnClick points outside the copied hierarchy, so the copy keeps the original
		// template.
		Assert.Same(Game.Find("BombTemplate"), clicked.objToActiveOnClick);
		Assert.Equal("$100", clicked.priceLabel.text);
	}
}

/*
 * Plays the world scene through taps, touches, keys, mouse moves and waits. It checks that weapons
 * spawn where a screen ray hits and pay when they land. It also checks that the input, camera and
 * physics code behaves as the scripts expect. Buy sets cash to 1000 and clicks an item once, which
 * buys and equips it, so the next tap spawns it. Game.Do waits advance time, and Host.Frame
 * advances exactly one frame where a test needs frame-level control.
 */
using UnityEngine;
using Xunit;

public class WorldTests {
	static void Buy(string item) {
		UpdateCash.SetCash(1000);
		Game.Do("send " + item + " Clicked");
	}

	[Fact]
	public void ATapOnTheGroundSpawnsTheWeaponThereAndPlaysTheTweens() {
		Game.Start();
		Buy("Bomb");
		// The spawn must sit exactly on the hit point of the ray through (512, 384).
		Game.Do("tap 512 384");
		RaycastHit hit;
		Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(512, 384, 0)), out hit);
		Assert.Equal(hit.point, Game.Find("BombTemplate(Clone)").transform.position);
		Assert.True(Game.Find("ShopTween").transform.localPosition.y > -3);
		// Taps near the corner and the bottom edge must spawn nothing, while a touch must spawn.
		Game.Do("tap 50 50", "tap 512 760");
		Assert.Null(Game.Find("BombTemplate(Clone)#2"));
		Game.Do("touch 400 300");
		Assert.NotNull(Game.Find("BombTemplate(Clone)#2"));
		// Escape is expected to quit the host.
		Game.Do("key escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void MyInputKeepsASlotPerFingerOneFrameBehind() {
		Game.Start();
		// MyInput's arrays are static, so the duplicate World must still leave one slot per
		// finger.
		Object.Instantiate(Game.Find("World")); // as a reloaded scene would bring it
		MyInput.b_usingMouse = false;
		Host.Touch(3, TouchPhase.Began, 100, 100);
		Host.Touch(5, TouchPhase.Began, 200, 200);
		Host.Frame();
		// Fingers take slots in order of arrival, and free slots hold -1.
		Assert.Equal(new[] { 3, 5, -1 }, MyInput.n_fingerIDs[..3]);
		// Down this frame but not the last: the Prev arrays lag one frame.
		Assert.True(MyInput.g_KeyDown[1] && !MyInput.g_KeyDownPrev[1]);
		Host.Touch(3, TouchPhase.Moved, 130, 90);
		Host.Touch(5, TouchPhase.Stationary, 200, 200);
		Host.Frame();
		Assert.True(MyInput.g_KeyDrag[0] && !MyInput.g_KeyDrag[1] && MyInput.g_KeyDownPrev[0]);
		Assert.Equal(new Vector2(130, 90), MyInput.GetInputLocation(0));
		Vector2 diff = MyInput.GetInputLocationDiff(0);
		Assert.Equal((-30f, -10f), (diff.x, diff.y));
		Host.Touch(3, TouchPhase.Ended, 130, 90);
		Host.Touch(5, TouchPhase.Stationary, 200, 200);
		Host.Frame();
		Assert.False(MyInput.g_KeyDown[0]);
		// A lifted finger frees its slot, so the same id coming back takes slot 0 again.
		Host.Touch(3, TouchPhase.Began, 10, 10);
		Host.Touch(5, TouchPhase.Stationary, 200, 200);
		Host.Frame();
		Assert.True(MyInput.g_KeyDown[0] && MyInput.n_fingerIDs[0] == 3);
	}

	[Fact]
	public void LightningPaysAndItsCashFloatsToTheLabel() {
		Game.Start();
		Buy("Lightning");
		// The second click spawns the bolt: 1000 minus the 200 price plus the 30 payout gives 830.
		Game.Do("send Lightning Clicked");
		Assert.Equal(830, UpdateCash.GetCash());
		Assert.Equal("30", Game.Text("CashText(Clone)"));
		Assert.NotNull(Game.Find("Explosion(Clone)"));
		Transform text = Game.Find("CashText(Clone)").transform;
		// The floating text starts at the bolt's screen spot mapped into the GUI camera's world
		// and moves in a straight line to the cash label. It is halfway there at 0.5 s, arrives by
		// 1.1 s and is removed by 1.7 s.
		Vector3 start = Game.Get<Camera>("GUI Camera").ViewportToWorldPoint(Camera.main.WorldToViewportPoint(Game.Find("BoltTemplate(Clone)").transform.position));
		Vector3 end = Game.Find("CashLabel").transform.position;
		Assert.Equal(start, text.position);
		Game.Do("wait 0.5");
		Assert.True(Vector3.Distance(Vector3.Lerp(start, end, 0.5f), text.position) < 0.1f);
		Game.Do("wait 0.6");
		Assert.Equal(end, text.position);
		Game.Do("wait 0.6");
		Assert.Null(Game.Find("CashText(Clone)"));
	}

	[Fact]
	public void AnArrowSticksToThePartItHitsPaysAndGoes() {
		Game.Start();
		// A tap spawns the default arrow, which nets 10 on a hit (500 to 510).
		Game.Do("tap 512 384", "wait 1");
		GameObject arrow = Game.Find("ArrowTemplate(Clone)");
		Assert.Equal(510, UpdateCash.GetCash());
		// The arrow is parented to the body part it hit, under Player, and loses its collider and
		// rigidbody so it stays put.
		Assert.Same(Game.Find("Player").transform, arrow.transform.parent.parent);
		Assert.Null(arrow.GetComponent<Collider>());
		Assert.Null(arrow.GetComponent<Rigidbody>());
		Assert.True(arrow.GetComponent<AudioSource>().isPlaying);
		Assert.NotNull(Game.Find("Hit(Clone)"));
		// A stuck arrow is removed within 20 s.
		Game.Do("wait 20");
		Assert.False(arrow);
		Game.Do("tap 512 384");
		// With every part hidden the arrow sticks to nothing. It must still exist at 59 s and be
		// gone by 60.5 s.
		foreach (string part in new[] { "Head", "Body", "Legs" }) Game.Find(part).SetActive(false);
		Game.Do("wait 59");
		Assert.NotNull(Game.Find("ArrowTemplate(Clone)"));
		Game.Do("wait 1.5");
		Assert.Null(Game.Find("ArrowTemplate(Clone)"));
		Game.Do("tap 512 384", "wait 0.1");
		Assert.Null(Game.Find("ArrowTemplate(Clone)"));
	}

	[Fact]
	public void ABombPaysAndPushesNearerBodiesHarder() {
		Game.Start();
		Buy("Bomb");
		// 1000 - 100 = 900 before the blast. The blast, by about 1.4 s, pays 20.
		Game.Do("tap 512 384", "wait 0.9");
		Assert.Equal(900, UpdateCash.GetCash());
		Vector3 head = Game.Find("Head").transform.position, legs = Game.Find("Legs").transform.position;
		Game.Do("wait 0.5");
		Assert.Equal(920, UpdateCash.GetCash());
		Assert.Null(Game.Find("BombTemplate(Clone)"));
		Assert.NotNull(Game.Find("ExplosionSound(Clone)"));
		Assert.Equal(0, Game.Get<Rigidbody>("Explosion(Clone)").drag);
		float headMoved = Vector3.Distance(head, Game.Find("Head").transform.position);
		// The legs must move farther than the head, and the head must move at all.
		Assert.True(Vector3.Distance(legs, Game.Find("Legs").transform.position) > headMoved && headMoved > 0);
		Game.Do("wait 1");
		Assert.Null(Game.Find("ExplosionSound(Clone)"));
		Game.Do("send Player Toggle");
		// Toggle is expected to make the ragdoll parts kinematic.
		Assert.True(Game.Get<Rigidbody>("Head").isKinematic);
	}

	[Fact]
	public void CarsComeFromEachSideByTurnsAndPayWhenTheyMeet() {
		Game.Start();
		Buy("Car");
		// Two taps give two cars placed on opposite sides of x = 0.
		Game.Do("tap 512 384", "tap 512 384");
		Transform first = Game.Find("CarTemplate(Clone)").transform, second = Game.Find("CarTemplate(Clone)#2").transform;
		Assert.InRange(first.position.x + second.position.x, -1, 1);
		Transform right = first.position.x > 0 ? first : second;
		Vector3 wheel = right.Find("Wheel").up;
		Game.Do("wait 0.1");
		Assert.NotEqual(wheel, right.Find("Wheel").up);
		// The right-hand car faces -x, and its wheels turn while it drives.
		Assert.True(right.forward.x < -0.99f);
		// 700 just before the meeting; meeting pays 80, and a lone car later pays 40.
		Game.Do("wait 3.4");
		Assert.Equal(700, UpdateCash.GetCash());
		Game.Do("wait 0.8");
		Assert.Equal(780, UpdateCash.GetCash());
		Assert.Null(Game.Find("CarTemplate(Clone)"));
		Game.Do("tap 512 384", "wait 6");
		Assert.Equal(820, UpdateCash.GetCash());
	}

	[Fact]
	public void ABotWalksToThePlayerAndExplodesOnce() {
		Game.Start();
		Buy("Bot");
		Game.Do("tap 512 384");
		Transform bot = Game.Find("BotTemplate(Clone)").transform;
		// The bot starts 20 units out on one side, facing toward x = 0.
		Assert.Equal(20, System.Math.Abs(bot.position.x), 0);
		Assert.True(bot.forward.x * bot.position.x < 0);
		Game.Do("wait 4");
		Assert.Equal(0, Game.Count("Exception"));
		// It must reach the player and explode with no exception logged, leaving 650.
		Assert.Equal(650, UpdateCash.GetCash());
		Assert.False(bot);
		bot = ((GameObject)Object.Instantiate(Game.Find("BotTemplate"))).transform;
		Game.Do("wait 0.1");
		Vector3 forward = bot.forward;
		// Placed at 30 along its facing, one frame must bring it back to 25 and turn it around.
		bot.position = new Vector3(30 * forward.x, 3, 0);
		Host.Frame();
		Assert.Equal(25 * forward.x, bot.position.x, 0);
		Assert.Equal(-forward.x, bot.forward.x, 3);
	}

	[Fact]
	public void ATriggerTellsBothButSendsNoCollision() {
		Game.Start();
		GameObject car = (GameObject)Object.Instantiate(Game.Find("CarTemplate")), bot = (GameObject)Object.Instantiate(Game.Find("BotTemplate"));
		Host.Frame();
		// Car and bot overlap on a trigger: the car is destroyed, the bot stays, and 40 is paid
		// (500 to 540).
		car.transform.position = bot.transform.position = new Vector3(10, 3, 0);
		Game.Do("wait 0.4");
		Assert.False(car);
		Assert.True(bot);
		Assert.Equal(540, UpdateCash.GetCash());
	}

	[Fact]
	public void RotateObjectTurnsWithTheMouseOnlyWhileEnabled() {
		Game.Start();
		Transform character = Game.Find("Character").transform;
		// Mouse movement before enabling is ignored. After it, 150 to 110 is 40 pixels, which must
		// turn the character 40 degrees about y.
		Game.Do("mouse 100 100", "mouse 150 100", "send Character EnableMouseRotating", "mouse 110 100");
		Assert.Equal(40 * System.Math.PI / 180, System.Math.Atan2(character.forward.x, character.forward.z), 3);
		Game.Do("send Character DisableMouseRotating");
		Vector3 forward = character.forward;
		Game.Do("mouse 300 300");
		Assert.Equal(forward, character.forward);
	}

	[Fact]
	public void CameraMathRoundTripsAndRaycastTakesTheNearestBox() {
		Game.Start();
		Camera cam = Camera.main;
		Vector3 p = new Vector3(3, 2, 5), view = cam.WorldToViewportPoint(p);
		Assert.Equal(p, cam.ViewportToWorldPoint(view));
		Ray ray = cam.ScreenPointToRay(new Vector3(view.x * Screen.width, view.y * Screen.height, 0));
		Assert.Equal(p, ray.origin + ray.direction * Vector3.Distance(p, ray.origin));
		RaycastHit hit;
		Assert.True(Physics.Raycast(new Ray(new Vector3(0, 3, -10), Vector3.forward), out hit));
		Assert.Equal("Body", hit.collider.gameObject.name);
		// A ray along +z from z = -10 first meets Body's face at z = -0.5, and the ray in the
		// opposite direction hits nothing.
		Assert.Equal(-0.5f, hit.point.z, 3);
		Assert.False(Physics.Raycast(new Ray(new Vector3(0, 3, -10), -Vector3.forward)));
	}
}

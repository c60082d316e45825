// The scene the engine would load, built in code and wired as its inspector would be. Everything
// sits under the inactive root "Scene", which is then activated so that every Awake sees its fields
// set; templates that the game copies sit under the inactive root "Prefabs". Art is blank.
using UnityEngine;

public static class Scene {
	/// <summary>
	/// The inactive root for templates. Build sets it before any Sound or template is made, because
	/// Make with a null parent would put those objects at the top level, active, where Host.Add
	/// wakes them at once.
	/// </summary>
	static GameObject prefabs;

	/// <summary>
	/// The position is local to the parent, so a child's world place adds its parent's. With a null
	/// parent the object becomes a root of its own.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		GameObject g = Host.Make(name, parent);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static UILabel Label(string name, GameObject parent, string text, float x = 0, float y = 0) {
		// Labels go at local z 10, like most GUI pieces here. The text is set after Add, and Awake
		// sees it only because the root is still inactive at this point.
		UILabel label = Host.Add<UILabel>(Make(name, parent, x, y, 10));
		label.text = text;
		return label;
	}

	static TweenPosition Tween(string name, GameObject parent, float y) {
		// Once played, it moves one unit up from from to to over 0.3 s, which is about nine of the
		// example's 1/30 s frames. It does not move before a Play call.
		TweenPosition t = Host.Add<TweenPosition>(Make(name, parent, 0, y, 10));
		t.from = new Vector3(0, y, 10);
		t.to = new Vector3(0, y + 1, 10);
		t.duration = 0.3f;
		return t;
	}

	static TweenAlpha Fade(string name, GameObject parent) {
		// Fades alpha from 0 to the default to of 1 over 0.3 s.
		TweenAlpha t = Host.Add<TweenAlpha>(Make(name, parent));
		t.from = 0;
		t.duration = 0.3f;
		return t;
	}

	static GameObject Sound(string name) {
		// Sounds are templates under Prefabs: a 1 s clip that plays on awake, with DestroyAudioEnd
		// beside it.
		GameObject g = Make(name, prefabs);
		Host.Sound(g, 1, true);
		Host.Add<DestroyAudioEnd>(g);
		return g;
	}

	static ClickedItem Item(string name, GameObject shop, int price, GameObject spawns) {
		// Each shop entry is tagged Weapon, has an empty price label as its child and is given the
		// template of its weapon.
		GameObject g = Make(name, shop);
		g.tag = "Weapon";
		ClickedItem item = Host.Add<ClickedItem>(g);
		item.nPrice = price;
		item.priceLabel = Label("Price", g, "");
		item.objToActiveOnClick = spawns;
		return item;
	}

	public static void Build() {
		GameObject scene = Make("Scene", null);
		// Deactivated before anything is made under it. Host.Add wakes a component at once if its
		// object is active, so without this every Awake and OnEnable would run before the fields
		// below are set.
		scene.SetActive(false);
		prefabs = Make("Prefabs", null);
		// Prefabs is never activated here, so Build wakes none of the templates' components.
		prefabs.SetActive(false);
		Shader shader = new Shader();

		// The world: cameras, ground, player.
		GameObject main = Make("Main Camera", scene, 0, 10, -30);
		// The MainCamera tag is what Camera.main looks for, and Host.Frame casts taps from
		// Camera.main, so without the tag a tap hits nothing.
		main.tag = "MainCamera";
		// Placed at (0, 10, -30) and turned 20 degrees down about x, the camera looks toward the
		// origin, where the ground and the player are.
		main.transform.Rotate(20, 0, 0);
		Camera mainCamera = Host.Add<Camera>(main);
		GameObject gui = Make("GUI", scene);
		// The GUI camera and GUI Root both sit 1000 units up, far above the ground at y 0.
		Camera guiCamera = Host.Add<Camera>(Make("GUI Camera", gui, 0, 1000, 0));
		GameObject guiRoot = Make("GUI Root", gui, 0, 1000, 0);
		GameObject panel = Make("ShopPanel", guiRoot, -6.5f, -4.5f, 10);
		// Scaled 3 by 3 and given a collider, the shop panel is something a ray can hit.
		panel.transform.localScale = new Vector3(3, 3, 1);
		Host.Box(panel);

		GameObject world = Make("World", scene);
		// A flat box 100 by 100 serves as ground. It also carries the input script, which is given
		// the world camera.
		world.transform.localScale = new Vector3(100, 1, 100);
		Host.Box(world);
		Host.Add<MyInputBehavior>(world).cam = mainCamera;

		GameObject player = Make("Player", scene, 0, 3, 0);
		player.tag = "Player";
		Host.Add<ToggleRigidbodies>(player);
		foreach (string part in new[] { "Head", "Body", "Legs" }) {
			// Head, Body and Legs sit at local y 1.5, 0 and -1.5. With the player at y 3 that puts
			// them at world y 4.5, 3 and 1.5, each a box with its own Rigidbody and drag 2.
			GameObject g = Make(part, player, 0, part == "Head" ? 1.5f : part == "Body" ? 0 : -1.5f, 0);
			Host.Box(g);
			Host.Add<Rigidbody>(g).drag = 2;
		}

		// Cash.
		UpdateCash cash = Host.Add<UpdateCash>(Make("CashCounter", gui));
		// The cash label is under GUI Root at (5, 4). The counter itself sits on its own object
		// under GUI and is given both cameras, with GUI Root as SpawnerRoot.
		cash.cashLabel = Label("CashLabel", guiRoot, "", 5, 4);
		cash.SpawnerRoot = guiRoot.transform;
		cash.gameCamera = mainCamera;
		cash.guiCamera = guiCamera;
		// The floating cash text is a template under Prefabs, with a label and a MoveToPosition
		// set to a 1 s transition and a 0.5 s destroy delay.
		cash.spawnCashTemplate = Make("CashText", prefabs);
		Host.Add<UILabel>(cash.spawnCashTemplate);
		MoveToPosition move = Host.Add<MoveToPosition>(cash.spawnCashTemplate);
		move.fTransitionTime = 1;
		move.fDelayDestroy = 0.5f;

		// SceneManager sits on the main camera's object. It gets the ground, the GUI camera and
		// one tween that moves from y -3 to -2 under GUI Root.
		SceneManager manager = Host.Add<SceneManager>(main);
		manager.world = world;
		manager.guiCamera = guiCamera;
		manager.guiTween = new[] { Tween("ShopTween", guiRoot, -3) };

		// Weapons and the shop.
		GameObject explosion = Make("Explosion", prefabs);
		// The explosion template has a kinematic Rigidbody but no collider. The bomb, bolt, car
		// and bot all point at this one template.
		Host.Add<Explode>(explosion);
		Host.Add<Rigidbody>(explosion).isKinematic = true;
		// One sound template serves the bomb, both car sounds and the bot.
		GameObject boom = Sound("ExplosionSound");

		GameObject arrow = Make("ArrowTemplate", prefabs);
		WeaponLaunch launch = Host.Add<WeaponLaunch>(arrow);
		launch.fMoveSpeed = 20;
		launch.nCashOnComplete = 10;
		// The arrow gets a solid box, a kinematic Rigidbody and its own 1 s sound that does not
		// play on awake.
		launch.spawnOnHit = new[] { Make("Hit", prefabs) };
		Host.Box(arrow);
		Host.Add<Rigidbody>(arrow).isKinematic = true;
		Host.Sound(arrow, 1, false);

		GameObject bomb = Make("BombTemplate", prefabs);
		// The bomb template has no collider or Rigidbody of its own.
		WeaponExplode explode = Host.Add<WeaponExplode>(bomb);
		explode.fForce = 10;
		explode.fRadius = 8;
		explode.fWaitToDoForce = 1;
		explode.nCash = 20;
		explode.explodePref = explosion;
		explode.soundObject = boom;

		// The bolt template starts 8 units up.
		GameObject bolt = Make("BoltTemplate", prefabs, 0, 8, 0);
		Lightning lightning = Host.Add<Lightning>(bolt);
		lightning.nCash = 30;
		lightning.spawnOnDeath = new[] { explosion };

		GameObject car = Make("CarTemplate", prefabs, 0, 1.5f, 0);
		// The car is turned 90 degrees about y and given side values of -30 and 30. Its box is a
		// trigger, and its Wheel child gets rotateVector (0, 0, 360).
		car.transform.Rotate(0, 90, 0);
		Car drive = Host.Add<Car>(car);
		drive.fLeftSide = -30;
		drive.fRightSide = 30;
		drive.nCash = 40;
		drive.explosion = explosion;
		drive.explodeSound = boom;
		drive.explodeSound2 = boom;
		Host.Box(car, true);
		Host.Add<WheelSpin>(Make("Wheel", car)).rotateVector = new Vector3(0, 0, 360);

		GameObject bot = Make("BotTemplate", prefabs, 0, 3, 0);
		bot.transform.Rotate(0, 90, 0);
		ExplodeBot walker = Host.Add<ExplodeBot>(bot);
		// The bot gets start x values of -20 and 20, a minmax of -25 to 25, a solid box and a
		// kinematic Rigidbody.
		walker.startX = new float[] { -20, 20 };
		walker.minmax = new Vector2(-25, 25);
		walker.nCash = 50;
		walker.explodePref = explosion;
		walker.spawnOnDeath = new[] { boom };
		Host.Box(bot);
		Host.Add<Rigidbody>(bot).isKinematic = true;

		GameObject shop = Make("Shop", gui);
		// Prices rise by 100, from 0 to 400, down the list. The cash fields of the arrow, bomb,
		// bolt, car and bot templates rise by 10, from 10 to 50.
		Item("1Arrow", shop, 0, arrow);
		Item("Bomb", shop, 100, bomb);
		Item("Lightning", shop, 200, bolt).usePrefY = true;
		ClickedItem carItem = Item("Car", shop, 300, car);
		carItem.usePrefY = carItem.usePrefZ = true;
		ClickedItem botItem = Item("Bot", shop, 400, bot);
		botItem.usePrefY = botItem.usePrefZ = true;

		// These three run while the root is still inactive, so their components, too, wake only at
		// activation.
		Skins(scene, guiRoot);
		Store(guiRoot);
		Gui(guiRoot);
		// Activation wakes components in each object's order, parents before children. It skips
		// objects already made inactive, such as the load error label and the video button.
		scene.SetActive(true);
		// This first frame runs every woken component's Start, then its first Update.
		Host.Frame();
	}

	static Renderer Model(string name, GameObject parent, Material material) {
		return Host.Show(Make(name, parent), material);
	}

	static void Skins(GameObject scene, GameObject gui) {
		Shader shader = new Shader();
		Texture2D skin = new Texture2D(64, 32);
		// Named default, which is the texture name that show prints for models using it.
		skin.name = "default";
		Material charMat = new Material(shader);
		charMat.name = "CharMat";
		charMat.mainTexture = skin;

		GameObject character = Make("Character", scene, 10, 3, 0);
		Host.Add<RotateObject>(character);
		// Head and body share one material, the same one handed to the skin editor and to the skin
		// bar's item.
		Model("CharHead", character, charMat);
		Model("CharBody", character, charMat);
		UpdateCharacterSkin editor = Host.Add<UpdateCharacterSkin>(character);
		editor.charMats = new[] { charMat };
		editor.defaultSkin = skin;

		GameObject bar = Make("SkinBar", gui, 0, 2, 10);
		// The bar lays out its children with a UITable. SkinItem, its first child, is the template
		// that PopulateSkinBar is given.
		Host.Add<UITable>(bar);
		GameObject item = Make("SkinItem", bar);
		ClickedSkin clicked = Host.Add<ClickedSkin>(item);
		clicked.matsToUpdate = new[] { charMat };
		clicked.nPrice = 100;
		clicked.priceLabel = Label("SkinPrice", item, "");
		// The item's model sits one level down, under a child of that name, with its own blank
		// material.
		Model("Model", Make("minecraft_rigV3.blend1", item), new Material(shader));
		PopulateSkinBar populate = Host.Add<PopulateSkinBar>(bar);
		populate.templateItem = item;
		populate.skinsPath = "Skins";

		// The list at (4, 2) holds one entry, a HEAD part whose script points back at the skin
		// editor.
		GameObject list = Make("SkinsList", gui, 4, 2, 10);
		GameObject entry = Make("SkinEntry", list);
		Model("EntryModel", entry, new Material(shader));
		ScrollViewObject part = Host.Add<ScrollViewObject>(entry);
		part.partType = eSkinPartType.HEAD;
		part.updateSkinScript = editor;
		PopulateSkinsView view = Host.Add<PopulateSkinsView>(list);
		view.skinsFolder = new[] { "SkinsFree", "Skins" };
		view.template = entry;
		view.templateScript = part;
		// The list's own UITable is added after the entry, and it is the table the view is given.
		view.table = Host.Add<UITable>(list);
		Host.Add<SkinsSelection>(Make("SkinsButton", gui)).skinViewScript = view;

		// The thumbnail maker sits 100 units below the ground, with its own camera and model.
		GameObject maker = Make("ThumbnailMaker", scene, 0, -100, 0);
		Host.Add<Camera>(maker);
		CreateMinecraftTexture thumbnails = Host.Add<CreateMinecraftTexture>(maker);
		thumbnails.matsToChange = new[] { Model("ThumbnailModel", maker, new Material(shader)) };
		thumbnails.fScreenPercentX = thumbnails.fScreenPercentY = 0.5f;

		Host.Add<FindNewSkins>(Make("NewSkins", scene)).numberSkins = 2;
		GameObject button = Make("LoadSkinButton", gui);
		// The load-skin button carries ActivateIfPlayerPref for the LoadSkin preference. The
		// loader is its child.
		Host.Add<ActivateIfPlayerPref>(button).prefToCheck = "LoadSkin";
		GameObject load = Make("LoadSkin", button);
		LoadSkin loader = Host.Add<LoadSkin>(load);
		loader.username = Label("Username", gui, "");
		loader.errorLabel = Label("LoadError", gui, "Player not found");
		// Because it is inactive before the root is activated, the error label is not woken with
		// the rest.
		loader.errorLabel.gameObject.SetActive(false);
		Material loaded = new Material(shader);
		// A separate material that starts with the same default texture, so the loaded model and
		// the character do not share a material.
		loaded.mainTexture = skin;
		loader.charMats = new[] { Model("LoadedModel", load, loaded).material };
		// The lock object is a sibling under GUI, not a child of the loader.
		Host.Add<CheckUnlocked>(load).itemsToHideOnUnlock = Make("LoadSkinLock", gui);
	}

	static PurchaseBooster Booster(string name, GameObject gui, string id, string pref, string callback, TweenAlpha spinner) {
		PurchaseBooster booster = Host.Add<PurchaseBooster>(Make(name, gui));
		booster.inAppString = id;
		booster.playerPref = pref;
		booster.value = 1;
		// Looked up by name, so the Store object must exist first. Store makes it before the first
		// Booster call, and if two objects were named Store the first would be used.
		booster.callbackObj = Host.Find("Store");
		booster.callbackFunc = callback;
		// The three boosters share one spinner fade. Each gets its own badge fade named after it,
		// such as BuyCashBadge.
		booster.spinnerTween = spinner;
		booster.purchasedImage = Fade(name + "Badge", gui);
		return booster;
	}

	static void Store(GameObject gui) {
		StoreCallbacks store = Host.Add<StoreCallbacks>(Make("Store", gui));
		store.nCashPack1 = 1000;
		store.nCashPack2 = 5000;
		store.nCashPack3 = 12000;
		store.nCashPack4 = 30000;
		TweenAlpha spinner = Fade("Spinner", gui);
		Booster("BuyCash", gui, "cashpack1", "CashPack1", "CashPack1", spinner);
		// BuyNoAds is the only one-time purchase. Restore has an empty id, pref and callback and
		// only sets bRestore.
		Booster("BuyNoAds", gui, "removeads", "NoAds", "RemoveAds", spinner).oneTimePurchase = true;
		Booster("Restore", gui, "", "", "", spinner).bRestore = true;
		Host.Add<TurnOnNoAdRemoval>(Make("AdBanner", gui));
		Host.Add<TurnOffNoAdRemoval>(Make("NoAdsThanks", gui));
		GameObject video = Make("VideoButton", gui);
		// Made inactive before activation, so the video button is not woken with the rest.
		video.SetActive(false);
		Host.Add<FreeGold>(Make("FreeGold", gui)).objToEnableDisable = video;
		Host.Add<MoreApps>(Make("MoreApps", gui));
		Host.Add<ExportSkin>(Make("ExportSkin", gui));
		Host.Add<Feedback>(Make("Feedback", gui));
	}

	static void Gui(GameObject gui) {
		GameObject panel = Make("Panel", gui);
		Host.Add<ThingsToDoOnClick>(panel);
		Host.Add<ThingsToDoOnClick>(Make("PanelA", panel));
		Host.Add<ThingsToDoOnClick>(Make("PanelB", panel));
		// The check compares the cash preference with 1000 using GREATEREQUAL and names TurnOff on
		// the panel, children included. The panel and both its subpanels carry ThingsToDoOnClick.
		CheckPlayerPref check = Host.Add<CheckPlayerPref>(Make("CheckButton", gui));
		check.playerPref = UpdateCash.CASH_PREF;
		check.value = 1000;
		check.operation = CheckPlayerPref.eOperation.GREATEREQUAL;
		check.target = panel;
		check.functionName = "TurnOff";
		check.includeChildren = true;

		ToggleActive toggle = Host.Add<ToggleActive>(Make("Toggle", gui));
		toggle.obj = Make("TableA", gui, 0, -2, 10);
		toggle.obj2 = Make("TableB", gui, 3, -2, 10);
		foreach (GameObject table in new[] { toggle.obj, toggle.obj2 }) {
			Host.Add<UITable>(table);
			// Each table gets two children named after it, TableA1 and TableA2 or TableB1 and
			// TableB2. Each of these holds an empty UISlicedSprite object.
			for (int i = 1; i <= 2; i++) Make("UISlicedSprite", Make(table.name + i, table));
		}
		Host.Add<ToggleLabelName>(Label("ToggleLabel", gui, "Skins").gameObject).otherName = "Parts";
		// Three page tweens start at y 10, 20 and 30, and each moves one unit up.
		Host.Add<StoreChangePage>(Make("StorePages", gui)).pages = new[] { Tween("Page1", gui, 10), Tween("Page2", gui, 20), Tween("Page3", gui, 30) };

		Host.Add<TurnOffOn>(Make("HideAtAwake", gui)).bAwake = true;
		Host.Add<TurnOffOn>(Make("HideAtStart", gui)).bStart = true;
		DeactivateOnAwakeActivateAfterSeconds delayed = Host.Add<DeactivateOnAwakeActivateAfterSeconds>(Make("Delayed", gui));
		delayed.objToDeactivate = Make("DelayedPanel", gui);
		delayed.fTimeToActivate = 2;
		Host.Add<HideOnPlatform>(Make("AndroidOnly", gui)).bAndroid = true;
		Host.Add<Locale>(Make("Locale", gui));
		GameObject messages = Make("Messages", gui);
		Host.Add<ExampleSubscriber>(messages);
		// Three message subscribers share one object.
		Host.Add<ExtraListener>(messages);
		Host.Add<RensalorSubscriber>(messages);
	}
}

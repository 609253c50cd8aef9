// The host's part, in place of Unity's scene and prefab files: builds the objects that the game's
// scripts expect, with blank placeholder art and sounds. Screen points map to the world through the
// main camera and to the GUI (around y = 1000) through the GUI camera.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scene
{
	/// <summary>
	/// One material object sits in the sharedMaterials of every body, head and wheel and of the
	/// lightning bolt, and it is given to LoadSkin as charMats. It stays null until Objects runs.
	/// </summary>
	public static Material skin;
	/// <summary>
	/// This holds the eight corners of a unit cube centred on the origin, with no triangles; every
	/// Solid shares this one mesh through sharedMesh.
	/// </summary>
	static Mesh cube = new Mesh { vertices = new[] { new Vector3(-.5f, -.5f, -.5f), new Vector3(.5f, -.5f, -.5f), new Vector3(-.5f, .5f, -.5f),
		new Vector3(.5f, .5f, -.5f), new Vector3(-.5f, -.5f, .5f), new Vector3(.5f, -.5f, .5f), new Vector3(-.5f, .5f, .5f), new Vector3(.5f, .5f, .5f) } };

	/// <summary>
	/// Creates an object under parent (null for a root) with a local position and scale. A non-zero
	/// box adds a BoxCollider of that size, so the default Vector3.zero means no collider.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 position, Vector3 scale, Vector3 box = default(Vector3))
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		go.transform.localScale = scale;
		if (box != Vector3.zero) go.AddComponent<BoxCollider>().size = box;
		return go;
	}

	/// <summary>
	/// Runs setup on the new component at once and returns it, so a call can go on to set more
	/// fields, as with Lightning's nCash.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> setup) where T : Component
	{
		var c = go.AddComponent<T>();
		setup(c);
		return c;
	}

	/// <summary>
	/// The collider box is Vector3.one in local units, so it matches the scaled cube mesh.
	/// </summary>
	static GameObject Solid(string name, Transform parent, Vector3 position, Vector3 scale, Material material)
	{
		var go = Make(name, parent, position, scale, Vector3.one);
		go.AddComponent<MeshRenderer>().sharedMaterials = new[] { material };
		go.AddComponent<MeshFilter>().sharedMesh = cube;
		return go;
	}

	static UILabel Label(string name, Transform parent, Vector3 position, string text)
	{
		return Add<UILabel>(Make(name, parent, position, Vector3.one), l => l.text = text);
	}

	/// <summary>
	/// Each source gets its own new AudioClip with the given name and a length in seconds.
	/// </summary>
	static AudioSource Sound(GameObject go, string clip, float length, bool playOnAwake)
	{
		return Add<AudioSource>(go, a => { a.clip = new AudioClip(clip, length); a.playOnAwake = playOnAwake; });
	}

	/// <summary>
	/// This builds a one-shot sound template that plays on awake and carries DestroyAudioEnd.
	/// Host.Prefab gets null as the folder, unlike characters and weapons.
	/// </summary>
	static GameObject SoundObject(string name, float length)
	{
		var go = new GameObject(name);
		Sound(go, name, length, true);
		go.AddComponent<DestroyAudioEnd>();
		return Host.Prefab(null, go);
	}

	/// <summary>
	/// Deactivates the object and returns it, so templates and prefabs can start inactive inside
	/// one call chain.
	/// </summary>
	static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

	static GameObject Character(string name)
	{
		// The root is tagged Player, which ResetTransformOnClick and ClickedSkin look up, and it
		// uses layer 8, as do its body and head.
		var root = Inactive(new GameObject(name) { tag = "Player", layer = 8 });
		Add<Rigidbody>(root, r => r.isKinematic = true);
		Sound(root, "voice", 1, false);
		Solid("Body", root.transform, new Vector3(0, 2.5f, 0), new Vector3(1.5f, 3, 1), skin).layer = 8;
		var head = Solid("Head", root.transform, new Vector3(0, 4.75f, 0), Vector3.one, skin);
		head.layer = 8;
		// The head is held to the kinematic root only by this Joint and has no Rigidbody of its
		// own. Decapitate destroys the joint and adds a Rigidbody.
		Add<Joint>(head, j => j.connectedBody = root.rigidbody);
		Add<CharacterRandomSounds>(root, c => { c.idle = new[] { new AudioClip("idle", 2) }; c.hurt = new[] { new AudioClip("ouch", 1), new AudioClip("argh", 1) }; });
		Add<Decapitate>(root, d => d.head = head);
		root.AddComponent<CarDamage>();
		// The prefab is registered under "Characters", the folder name that PopulateSkinBar is
		// given as characterPrefFolder.
		return Host.Prefab("Characters", root);
	}

	static GameObject Weapon(string name, Vector3 scale, bool gravity)
	{
		// Weapons get their own shaderless "Metal" material, not the shared skin, and start
		// inactive.
		var go = Inactive(Solid(name, null, Vector3.zero, scale, new Material((Shader)null) { name = "Metal" }));
		Add<Rigidbody>(go, r => r.useGravity = gravity);
		return go;
	}

	/// <summary>
	/// Host.Reset gets the data folder first. Objects is then handed to Host.Load as a delegate
	/// rather than called here.
	/// </summary>
	public static void Build(string dataPath)
	{
		Host.Reset(dataPath);
		Host.Load(Objects);
	}

	static void Objects()
	{
		// skin must be set before Character and the lightning use it below.
		skin = new Material((Shader)null) { name = "Skin", mainTexture = new Texture2D(64, 32) { name = "Default" } };
		var explosion = SoundObject("Explosion", 1);
		var bombSound = SoundObject("BombSound", 1.5f);
		// UpdateCash.SpawnTextToCash instantiates this template, sets its label to "$" plus the
		// amount and points MoveToPosition.endPoint at the cash label.
		var floatingText = Host.Prefab(null, new GameObject("FloatingText"));
		floatingText.AddComponent<UILabel>();
		Add<MoveToPosition>(floatingText, m => { m.fTransitionTime = 1; m.fDelayDestroy = 0.2f; });

		// The rocket is the only weapon without gravity. Its "whoosh" source has playOnAwake
		// false, so it sounds only when played.
		var rocket = Weapon("500", new Vector3(0.4f, 0.4f, 1.2f), false);
		Sound(rocket, "whoosh", 1, false);
		// spawnOnHit holds the Explosion sound prefab made above.
		Add<WeaponLaunch>(rocket, w => { w.spawnOnHit = new[] { explosion }; w.nCashOnComplete = 1; w.startPosition = new Vector3(0, 3, -15);
			w.throwForce = new Vector3(0, 0, 1500); w.fMoveSpeed = 10; w.scaleType = WeaponLaunch.eScale.SMALL; w.hitClips = new[] { new AudioClip("thud", 1) }; });
		Add<Dissolve>(rocket, d => { d.dissolveShader = new Shader(); d.dissolveShaderTextureName = "_DissolveTex"; d.dissolveShaderValueName = "_Amount"; d.bDissolveForward = true; });
		// Both explodePref and soundObject are prefabs made by SoundObject, so each carries
		// DestroyAudioEnd.
		var bomb = Weapon("1000Bomb", Vector3.one, true);
		Add<WeaponExplode>(bomb, w => { w.fForce = 300; w.fRadius = 10; w.fWaitToDoForce = 2; w.nCash = 2; w.explodePref = explosion; w.soundObject = bombSound; });
		bomb.AddComponent<Explode>();
		var bot = Weapon("1500Bot", Vector3.one, true);
		Add<ExplodeBot>(bot, e => { e.nCash = 3; e.explodePref = explosion; e.spawnOnDeath = new[] { bombSound }; });
		// The lightning is built without Weapon: it uses the skin material and has no Rigidbody.
		// It sits at z = 500 and plays "thunder" on awake.
		var lightning = Inactive(Solid("2000Lightning", null, new Vector3(0, 0, 500), new Vector3(0.2f, 10, 0.2f), skin));
		Sound(lightning, "thunder", 1, true);
		// Add returns the Lightning component, so nCash is set after the setup lambda has run.
		Add<Lightning>(lightning, l => l.spawnOnDeath = new[] { explosion }).nCash = 4;
		lightning.AddComponent<DestroyAudioEnd>();
		var car = Weapon("2500Car", new Vector3(3, 1, 1.5f), true);
		car.AddComponent<Car>().nCash = 5;
		// Two wheels sit at x = -0.4 and 0.4 in the car's local space, each given a rotateVector
		// of -360 about z.
		foreach (var x in new[] { -0.4f, 0.4f })
			Add<WheelSpin>(Solid("Wheel", car.transform, new Vector3(x, -0.5f, 0.6f), new Vector3(0.2f, 0.6f, 0.4f), skin), w => w.rotateVector = new Vector3(0, 0, -360));
		// All five weapons are registered under "Weapons", the folder the shop's folderWithPrefs
		// names.
		foreach (var weapon in new[] { lightning, bot, rocket, car, bomb }) Host.Prefab("Weapons", weapon);
		// Only a copy of the dummy enters the scene below; 250Ninja exists only as a prefab.
		var dummy = Character("0Dummy");
		Character("250Ninja");

		var world = new GameObject("World");
		// Ground is a collider with no renderer, and its top face is at y = -1.5 + 0.5 = -1.
		Make("Ground", world.transform, new Vector3(0, -1.5f, 0), new Vector3(200, 1, 200), Vector3.one);
		var camera = Make("Main Camera", null, new Vector3(0, 3, -20), Vector3.one);
		// The tag lets Camera.main find this camera.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// Background is a 300 by 200 collider behind the scene at z = 30, and its
		// MyInputBehavior's cam field gets the main camera.
		Add<MyInputBehavior>(Make("Background", world.transform, new Vector3(0, 50, 30), new Vector3(300, 200, 1), Vector3.one), m => m.cam = camera.GetComponent<Camera>());
		var characters = new GameObject("CharacterParent") { tag = "CharacterParent" };
		// The player is a copy of the dummy prefab, activated under CharacterParent. Its Player
		// tag and its parent's tag match what ClickedSkin and ResetTransformOnClick look up.
		var player = (GameObject)Object.Instantiate(dummy);
		player.transform.parent = characters.transform;
		player.SetActive(true);

		var scenes = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// The two scene roots are named SceneA and SceneB from 'A' + i. Each gets a Light and
			// an ambience source that is not played on awake, which its RandomSounds is given.
			scenes[i] = Make("Scene" + (char)('A' + i), null, new Vector3(0, 0, 40), Vector3.one);
			scenes[i].AddComponent<Light>();
			var source = Sound(scenes[i], "ambience" + i, 3, false);
			Add<RandomSounds>(scenes[i], r => { r.clips = new[] { source.clip }; r.source = source; r.fDelayBetweenClips = 2; r.fRandomDelayBetweenClips = 1; });
		}
		// Only SceneA starts active; CycleScenes below gets both.
		scenes[1].SetActive(false);
		var equipment = new GameObject("Equipment");
		Add<InvDatabase>(equipment, d => d.items.AddRange(new[] { new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 5, maxItemLevel = 10 },
			new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield } }));
		// The database holds ids 1 and 2 only, so InvDatabase.FindByID returns null when id 99 is
		// looked up.
		Add<EquipItems>(equipment, e => e.itemIDs = new[] { 1, 2, 99 });

		// With orthographicSize 480 the view spans y from -480 to 480 around the camera, which
		// covers GUI positions such as y = ±440.
		var guiCamera = Add<Camera>(Make("GUI Camera", null, new Vector3(0, 1000, -10), Vector3.one), c => { c.orthographic = true; c.orthographicSize = 480; });
		var gui = Make("GUI", null, new Vector3(0, 1000, 0), Vector3.one).transform;
		var cash = Label("CashLabel", gui, new Vector3(0, 440, 0), "");
		// UpdateCash finds this UILabel in Awake and writes "$" plus the cash in Start.
		Add<UpdateCash>(cash.gameObject, u => u.floatingTextPref = floatingText);
		var menu = Make("Menu", gui, new Vector3(-400, 0, 0), Vector3.one);
		var tween = Add<TweenPosition>(menu, t => { t.from = new Vector3(-400, 0, 0); t.to = new Vector3(-250, 0, 0); t.duration = 0.5f; });
		// The tween is disabled so it stays at rest until TweenPosition.Play re-enables it. It
		// moves the menu between x = -400 and -250 in 0.5 s.
		tween.enabled = false;
		// SceneManager lives on the main camera and is given the world root, the menu tween and
		// the GUI camera.
		Add<SceneManager>(camera, s => { s.world = world; s.guiTween = new[] { tween }; s.guiCamera = guiCamera; });
		camera.AddComponent<HiResScreenShots>();

		var shop = Make("Shop", menu.transform, new Vector3(0, 300, 0), Vector3.one);
		// The shop template is inactive, tagged "Weapon" and has a 100 by 90 collider. Its sprite,
		// ClickedItem and price label go to PopulateScrollview3DModels.
		var shopItem = Inactive(Make("ShopItem", shop.transform, Vector3.zero, Vector3.one, new Vector3(100, 90, 1)));
		shopItem.tag = "Weapon";
		var shopPrice = Label("Price", shopItem.transform, new Vector3(0, -40, 0), "");
		Add<PopulateScrollview3DModels>(shop, p => { p.folderWithPrefs = "Weapons"; p.template = shopItem; p.templateSprite = shopItem.AddComponent<UISprite>();
			p.templateItemScript = Add<ClickedItem>(shopItem, c => c.priceLabel = shopPrice); p.table = shop.AddComponent<UITable>(); });

		var resetButton = Make("ResetButton", gui, new Vector3(80, -440, 0), Vector3.one, new Vector3(120, 60, 1));
		// This one instance is kept so that ClickedSkin below gets it as resetScript.
		var reset = resetButton.AddComponent<ResetTransformOnClick>();
		var skinBar = Make("SkinBar", gui, new Vector3(250, 300, 0), Vector3.one);
		var skinItem = Inactive(Make("SkinItem", skinBar.transform, Vector3.zero, Vector3.one, new Vector3(100, 90, 1)));
		var skinPrice = Label("Price", skinItem.transform, new Vector3(0, -40, 0), "");
		var placement = Make("Placement", skinItem.transform, new Vector3(0, -30, -5), Vector3.one);
		// The skin bar mirrors the shop: an inactive template with a price label and a Placement
		// point, filled from the "Characters" folder.
		Add<PopulateSkinBar>(skinBar, p => { p.templateItem = skinItem; p.templateObjectPlacement = placement; p.characterPrefFolder = "Characters"; p.table = skinBar.AddComponent<UITable>(); p.scaleObjs = 10;
			p.templateClickedScript = Add<ClickedSkin>(skinItem, c => { c.priceLabel = skinPrice; c.playerTag = "Player"; c.functionToCall = "Hurt"; c.positionTag = c.parentTag = "CharacterParent"; c.resetScript = reset; }); });

		// The two scene roots built above are what the scenes button cycles through.
		Add<CycleScenes>(Button("ScenesButton", gui, -240, -440), c => c.scenes = scenes);
		Button("DecapitateButton", gui, -80, -440).AddComponent<DecapitateCharacter>();
		Button("MoreAppsButton", gui, 240, -440).AddComponent<MoreApps>();
		Button("FeedbackButton", gui, -240, -360).AddComponent<Feedback>();
		var freeGold = Button("FreeGoldButton", gui, -80, -360);
		// The VideoBadge starts inactive and becomes FreeGold's objToEnableDisable.
		Add<FreeGold>(freeGold, f => f.objToEnableDisable = Inactive(Make("VideoBadge", freeGold.transform, new Vector3(40, 20, 0), Vector3.one)));
		var loadSkin = Button("SkinButton", gui, 80, -360);
		// LoadSkin gets a username label preset to "Steve", the shared skin material, and an error
		// label that starts hidden.
		Add<LoadSkin>(loadSkin, l => { l.username = Label("Username", loadSkin.transform, new Vector3(0, 40, 0), "Steve"); l.charMats = new[] { skin };
			l.errorLabel = Label("SkinError", loadSkin.transform, new Vector3(0, 70, 0), "Skin not found"); l.errorLabel.gameObject.SetActive(false); });
		foreach (var item in new[] { "DefaultItem", "PremiumItem" })
		{
			// DefaultItem sits at y = -360 and PremiumItem at -280. Both get "DefaultItem" as the
			// default name, and each gets its own Lock child to hide.
			var button = Button(item, gui, 240, item == "DefaultItem" ? -360 : -280);
			Add<CheckUnlocked>(button, c => { c.defaultUnlockedName = "DefaultItem"; c.itemsToHideOnUnlock = Make(item + "Lock", button.transform, Vector3.zero, Vector3.one); });
		}
		Add<HideOnPlatform>(Button("WebButton", gui, 80, -280), h => { h.bAndroid = true; h.bWeb = true; });
		Add<TurnOffOn>(Label("Splash", gui, Vector3.zero, "Tap the dummy!").gameObject, t => { t.bStart = true; t.delay = 2; });
		// The Banner object holds only the component; the BannerAd label it controls is a separate
		// child of the GUI.
		Add<DeactivateOnAwakeActivateAfterSeconds>(new GameObject("Banner"), d => { d.objToDeactivate = Label("BannerAd", gui, new Vector3(0, 380, 0), "More games!").gameObject; d.fTimeToActivate = 3; });
	}

	/// <summary>
	/// Every button is a 120 by 60 collider under the GUI root at (x, y), with no renderer.
	/// </summary>
	static GameObject Button(string name, Transform gui, float x, float y) { return Make(name, gui, new Vector3(x, y, 0), Vector3.one, new Vector3(120, 60, 1)); }
}

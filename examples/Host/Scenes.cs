// The game's scenes and prefabs, built in code from the real classes with their inspector fields
// set as a Unity scene holds them (engine scenes are not written). Sprites, sounds and animation
// clips are blank placeholders with a name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.Events;
using UnityEngine.UI;
using GUI;
using UnityStandardAssets._2D;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds every scene and prefab in code; the Engine calls each scene builder when that scene is
/// loaded.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Comes after the three SceneID indices 0 to 2, so the demo scene gets an index of its own.
	/// </summary>
	public const int DemoScene = 3;
	/// <summary>
	/// The order is load-bearing: index 0 becomes the head with a circle collider, 1 the spine with
	/// no hinge, and 3 the limb that is tied to the cart in vehicles. Index 7 becomes the foot.
	/// </summary>
	public static readonly string[] Limbs = { "Head", "spine", "spine2", "Hand_l", "Hand_r", "Hand_l2", "Hand_r2", "foot_l", "foot_r", "foot_low", "foot_low2" };
	/// <summary>
	/// Built objects kept by name across scene loads; an entry whose object was destroyed compares
	/// equal to null and is built again.
	/// </summary>
	static readonly Dictionary<string, GameObject> _assets = new Dictionary<string, GameObject>();

	/// <summary>
	/// The host calls this once before its first scene load, so that each index has a builder.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene((int)SceneID.PRELOAD, Preload);
		Engine.RegisterScene((int)SceneID.MENU, Menu);
		Engine.RegisterScene((int)SceneID.LEVEL, Level);
		Engine.RegisterScene(DemoScene, DemoMode);
	}

	// Prefabs, made once and kept across scene loads.
	public static GameObject Ragdoll { get { return Asset("Ragdoll", () => BuildRagdoll("Ragdoll", "Player", false)); } }
	/// <summary>
	/// The setup delegate runs after the whole ragdoll is built, so isCannon is set on top of the
	/// shared defaults.
	/// </summary>
	public static GameObject CannonRagdoll { get { return Asset("CannonRagdoll", () => BuildRagdoll("CannonRagdoll", "Player", false, pf => pf.isCannon = true)); } }
	/// <summary>
	/// Passing true adds the cart, the joints and the two wheels to the same limb set.
	/// </summary>
	public static GameObject Vehicle { get { return Asset("Vehicle", () => BuildRagdoll("Vehicle", "Player", true)); } }
	/// <summary>
	/// A single shared prefab, which the level scene repeats for all 17 levels.
	/// </summary>
	public static GameObject LevelPrefab { get { return Asset("Level", BuildLevel); } }

	/// <summary>
	/// The name is the only key: a later call with the same name returns the first object and
	/// ignores its own builder.
	/// </summary>
	static GameObject Asset(string name, Func<GameObject> build)
	{
		GameObject go;
		// Builds only when the name is missing or its object has been destroyed.
		if (!_assets.TryGetValue(name, out go) || go == null) _assets[name] = go = Engine.Prefab(build);
		return go;
	}

	/// <summary>
	/// Since the cache key is the name, the tag only applies when the piece is first made; later
	/// calls with another tag get the first object.
	/// </summary>
	static GameObject Piece(string name, string tag = "Untagged")
	{
		return Asset(name, () => { GameObject go = Sprite(name, null, Vector3.zero); go.tag = tag; return go; });
	}

	/// <summary>
	/// Unlike Piece, each call makes a new clip.
	/// </summary>
	static AudioClip Clip(string name) { return Engine.NewClip(name, 0.5f); }

	/// <summary>
	/// A null parent leaves the object at the scene root.
	/// </summary>
	static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static GameObject Sprite(string name, Transform parent, Vector3 at, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent, typeof(SpriteRenderer));
		go.GetComponent<SpriteRenderer>().sprite = Engine.NewSprite(name);
		// Set after parenting, so the position is relative to the parent.
		go.transform.localPosition = at;
		go.tag = tag;
		return go;
	}

	static Text Label(string name, Transform parent, string text)
	{
		Text label = Obj(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// A null listener leaves onClick empty, so callers can add the component whose method the
	/// click calls after the button exists.
	/// </summary>
	static Button UiButton(string name, Transform parent, UnityAction onClick, string label = null)
	{
		Button button = Obj(name, parent, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		// The caption is a child Text named after the button plus "Text".
		if (label != null) Label(name + "Text", button.transform, label);
		return button;
	}

	/// <summary>
	/// Builds a ragdoll root holding force, sound and pose scripts, with one sprite limb per Limbs
	/// entry, each with a body, collider, joint and Body script. It then optionally adds a vehicle,
	/// and finally runs the setup delegate.
	/// </summary>
	static GameObject BuildRagdoll(string name, string limbTag, bool vehicle, Action<PlayerForce> setup = null)
	{
		GameObject root = Obj(name, null, typeof(AudioSource));
		PlayerForce pf = root.AddComponent<PlayerForce>();
		root.AddComponent<PlayerSound>()._flesh = Clip("flesh");
		root.AddComponent<PlayerPose>().poses = new[] { Sprite("Pose1", root.transform, Vector3.zero), Sprite("Pose2", root.transform, Vector3.zero) };
		pf._force = 1500;
		pf._blood = Piece("Blood");
		pf._hitParticle = Piece("HitParticle");
		// An empty array for non-vehicles; the vehicle branch replaces it with the two wheels.
		pf._wheels = new GameObject[0];
		pf._cannonVector = new Vector2(1, 1);
		Rigidbody2D[] bodies = new Rigidbody2D[Limbs.Length];
		for (int i = 0; i < Limbs.Length; i++)
		{
			// The limbs are stacked 0.3 apart from y = 2: the head is at 2, foot_l (i = 7) is at
			// -0.1 and foot_low2 (i = 10) is at -1.
			GameObject limb = Sprite(Limbs[i], root.transform, new Vector3(0, 2 - i * 0.3f, 0), limbTag);
			bodies[i] = limb.AddComponent<Rigidbody2D>();
			// Every limb starts kinematic, so gravity and collisions do not move it.
			bodies[i].isKinematic = true;
			limb.AddComponent(i == 0 ? typeof(CircleCollider2D) : typeof(BoxCollider2D));
			// Every limb except the spine gets a hinge limited to -30 to 30.
			if (i != 1) limb.AddComponent<HingeJoint2D>().limits = new JointAngleLimits2D { min = -30, max = 30 };
			limb.AddComponent<Body>().bones = new[] { Sprite("bone", limb.transform, Vector3.zero) };
			// _leftBody is private, so it is set by reflection: true for Hand_l, Hand_l2 and
			// foot_l, and false for every other limb.
			typeof(Body).GetField("_leftBody", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(limb.GetComponent<Body>(), new[] { "Hand_l", "Hand_l2", "foot_l" }.Contains(Limbs[i]));
		}
		// These indices match the Limbs order: Head, spine and foot_l.
		pf._head = bodies[0];
		pf._spine = bodies[1];
		pf._foot = bodies[7];
		if (vehicle)
		{
			pf.inTransport = true;
			GameObject cart = Sprite("Cart", root.transform, new Vector3(0, -1.5f, 0), "Vechicle");
			cart.AddComponent<BoxCollider2D>();
			// The cart's Rigidbody2D is created here, so the distance joint and the wheels below
			// read it with GetComponent.
			bodies[1].gameObject.AddComponent<FixedJoint2D>().connectedBody = cart.AddComponent<Rigidbody2D>();
			// Index 3 is Hand_l, which stays tied to the cart at a fixed distance.
			bodies[3].gameObject.AddComponent<DistanceJoint2D>().connectedBody = cart.GetComponent<Rigidbody2D>();
			RetroClassicVeh style = cart.AddComponent<RetroClassicVeh>();
			style._classic = new[] { Sprite("ClassicParts", cart.transform, Vector3.zero) };
			style._retro = new[] { Sprite("RetroParts", cart.transform, Vector3.zero) };
			// x = -1 gives WheelBack and x = 1 gives WheelFront, both at y = -2 and each held to
			// the cart by a WheelJoint2D.
			pf._wheels = new[] { -1f, 1f }.Select(x =>
			{
				GameObject wheel = Sprite(x < 0 ? "WheelBack" : "WheelFront", root.transform, new Vector3(x, -2, 0), "Vechicle");
				wheel.AddComponent<Rigidbody2D>();
				wheel.AddComponent<CircleCollider2D>();
				wheel.AddComponent<WheelJoint2D>().connectedBody = cart.GetComponent<Rigidbody2D>();
				return wheel;
			}).ToArray();
		}
		// Runs last, so the delegate can override any value set above.
		setup?.Invoke(pf);
		return root;
	}

	/// <summary>
	/// Not cached: each call builds a new ragdoll whose limbs are tagged "Body", parents it to the
	/// level and places it x units along.
	/// </summary>
	static GameObject StickBot(string name, Transform level, float x)
	{
		// Sets both _stickBot and noHero to true.
		GameObject bot = BuildRagdoll(name, "Body", false, pf => pf._stickBot = pf.noHero = true);
		bot.AddComponent<BoxCollider2D>();
		bot.transform.parent = level;
		bot.transform.localPosition = new Vector3(x, 0, 0);
		return bot;
	}

	/// <summary>
	/// Lays the obstacles out along x, from the props spot at 3 to the stairs and slope at 44, with
	/// the ground at y = -3 under them all.
	/// </summary>
	static GameObject BuildLevel()
	{
		GameObject level = Obj("Level", null);
		Transform t = level.transform;
		Sprite("Ground", t, new Vector3(0, -3, 0), "Concrete").AddComponent<BoxCollider2D>();
		Sprite("Saw", t, new Vector3(10, -2, 0), "Saw").AddComponent<CircleCollider2D>();
		Sprite("Oil", t, new Vector3(14, -2, 0), "Oil").AddComponent<BoxCollider2D>();
		Sprite("Lightning", t, new Vector3(18, 0, 0), "Lightning").AddComponent<BoxCollider2D>();
		GameObject nitro = Sprite("Nitro", t, new Vector3(6, -2, 0));
		nitro.AddComponent<BoxCollider2D>();
		nitro.AddComponent<Nitro>().speed = 500;
		GameObject press = Sprite("Press", t, new Vector3(22, 2, 0));
		press.AddComponent<Rigidbody2D>().isKinematic = true;
		press.AddComponent<SliderJoint2D>().limits = new JointTranslationLimits2D { min = -1, max = 1 };
		press.AddComponent<Press>().speed = 10;
		GameObject pingPong = Sprite("PressPingPong", t, new Vector3(26, 0, 0));
		pingPong.AddComponent<Rigidbody2D>().isKinematic = true;
		PressPingPong pp = pingPong.AddComponent<PressPingPong>();
		pp.turn = 3;
		pp.speed = 1;
		GameObject pedal = Sprite("Pedal", t, new Vector3(30, -2, 0));
		pedal.AddComponent<Rigidbody2D>();
		pedal.AddComponent<Pedal>()._speed = 2;
		GameObject hand = Sprite("RedHand", t, new Vector3(34, 12, 0));
		hand.AddComponent<Rigidbody2D>();
		hand.AddComponent<ConstantForce2D>().force = new Vector2(0, -50);
		// The force starts disabled; once it is enabled it pulls the hand down by 50.
		hand.GetComponent<ConstantForce2D>().enabled = false;
		hand.AddComponent<RedHand>();
		PlayerForce first = StickBot("StickBot1", t, 38).GetComponent<PlayerForce>();
		// The second bot's PyramideStick gets the first bot's PlayerForce, so StickBot1 must be
		// built first.
		StickBot("StickBot2", t, 40).AddComponent<PyramideStick>()._pForse = new[] { first };
		TestLevel test = Obj("TestLevel", t).AddComponent<TestLevel>();
		test._stairs = Sprite("Stairs", test.transform, new Vector3(44, 0, 0));
		test._spusk = Sprite("Slope", test.transform, new Vector3(44, 0, 0));
		// Both are at x = 44; the slope starts active and the stairs start hidden.
		test._stairs.SetActive(false);
		GameObject spot = Sprite("PropsSpot", t, new Vector3(3, -2, 0));
		spot.AddComponent<PropsOff>();
		GameObject icon = Sprite("PropsIcon", spot.transform, Vector3.zero);
		icon.AddComponent<BoxCollider2D>();
		// The icon is a child of the spot that carries PropsOff.
		icon.AddComponent<Props>()._num = 1;
		return level;
	}

	/// <summary>
	/// Each demo level builds its own vehicle directly instead of using the cached prefab, and
	/// parents it under the level.
	/// </summary>
	static GameObject BuildDemoLevel(string name)
	{
		GameObject level = Obj(name, null);
		Sprite("Ground", level.transform, new Vector3(0, -3, 0), "Concrete").AddComponent<BoxCollider2D>();
		GameObject trigger = Sprite("TriggerSlowmo", level.transform, new Vector3(15, 0, 0));
		trigger.AddComponent<BoxCollider2D>();
		trigger.AddComponent<TriggerSlowmo>();
		GameObject vehicle = BuildRagdoll("DemoVehicle", "Player", true);
		vehicle.transform.parent = level.transform;
		DemoWheel wheel = vehicle.AddComponent<DemoWheel>();
		wheel._pForce = vehicle.GetComponent<PlayerForce>();
		// Takes the wheels array made in BuildRagdoll, so it has to follow that call.
		wheel._wheels = wheel._pForce._wheels;
		wheel._timerSlowMo = 3;
		return level;
	}

	// The camera, the referee and the objects that every scene with a ragdoll shares.
	static GameController Common()
	{
		// Every scene built on Common gets this camera with its follow and screen effect
		// components.
		GameObject cam = Obj("MainCamera", null, typeof(Camera), typeof(Camera2DFollow), typeof(VignetteAndChromaticAberration), typeof(ScreenOverlay), typeof(CamEffect));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.GetComponent<Camera>().orthographicSize = 10;
		cam.GetComponent<CamEffect>()._screenBlack = Obj("BlackScreen", cam.transform, typeof(RectTransform), typeof(Image), typeof(Animator), typeof(BlackScreen));
		GameObject gc = Obj("GameController", null);
		gc.tag = "GameController";
		GameController g = gc.AddComponent<GameController>();
		g._txtStart = Label("StartText", gc.transform, "start");
		g._btnDismount = UiButton("DismountButton", gc.transform, null, "Dismount").gameObject;
		g._txtHelper = Label("HelperText", gc.transform, "hold Jump").gameObject;
		g._indikator = Obj("Indicator", gc.transform, typeof(RectTransform), typeof(Image));
		g._customize = Obj("Customize", gc.transform);
		g._propsPanel = Obj("PropsPopup", gc.transform);
		g._propsPanel.SetActive(false);
		PlayerSettings ps = gc.AddComponent<PlayerSettings>();
		ps._hairs = Piece("Hairs");
		ps._tity = Piece("Tity");
		ps._hairHulk = Piece("HairHulk");
		ps._spiderEye = Piece("SpiderEye");
		ps._ironHead = Piece("IronHead");
		ps._capHead = Piece("CapHead");
		ps._deadEye = Piece("DeadEye");
		ps._deadHand = Piece("DeadHand");
		ps._deadFoot = Piece("DeadFoot");
		// Every public Color field, in the order GetFields returns them, gets its own colour: with
		// four fields the second (i = 1) gets (0.25, 0.75, 0.5).
		var colours = typeof(PlayerSettings).GetFields().Where(f => f.FieldType == typeof(Color)).ToArray();
		for (int i = 0; i < colours.Length; i++) colours[i].SetValue(ps, new Color(i / (float)colours.Length, 1 - i / (float)colours.Length, 0.5f));
		EffectManager effects = Obj("EffectManager", null).AddComponent<EffectManager>();
		effects._stickFire = Piece("Fire");
		effects.hitLightning = Piece("HitLightning");
		SoundManager sounds = Obj("SoundManager", null).AddComponent<SoundManager>();
		sounds._cry = new[] { Clip("cry1"), Clip("cry2") };
		sounds._bones = new[] { Clip("bones") };
		sounds._sfxLightning = Clip("lightning");
		sounds._sfxClick = Clip("click");
		Fatman fatman = Obj("Fatman", null).AddComponent<Fatman>();
		fatman._sp_original = new[] { Engine.NewSprite("spine") };
		fatman._sp = new[] { Engine.NewSprite("spine_fat") };
		// Cached like the other prefabs, so the fat spine is built only once for all scenes.
		fatman._spineFat = Asset("SpineFat", () =>
		{
			GameObject fat = Sprite("SpineFat", null, Vector3.zero);
			fat.AddComponent<Rigidbody2D>();
			fat.AddComponent<HingeJoint2D>();
			fat.AddComponent<Body>().bones = new GameObject[0];
			return fat;
		});
		// Preload also creates an Analytics object; scenes built here each add their own.
		Obj("Analytics", null).AddComponent<Analytics>();
		return g;
	}

	/// <summary>
	/// Puts a locking child over a button; clicking the lock calls ConfirmBuy, and its price label
	/// starts empty.
	/// </summary>
	static void Lock(Button parent, string name, int price)
	{
		GameObject go = Obj(name, parent.transform, typeof(RectTransform), typeof(Image), typeof(Button), typeof(Animator));
		ButtonLevel locked = go.AddComponent<ButtonLevel>();
		locked.Name = name;
		locked.price = price;
		go.GetComponent<Button>().onClick.AddListener(locked.ConfirmBuy);
		Label(name + "Price", go.transform, "");
	}

	static void Push(Type type, int count, int step)
	{
		Component push = Obj(type.Name, null).AddComponent(type);
		// Fills the public int array "price" with count multiples of step: count 3 and step 30
		// give {30, 60, 90}. The type must have public price and _push fields, since a missing one
		// makes GetField return null and SetValue throw.
		type.GetField("price").SetValue(push, Enumerable.Range(1, count).Select(i => i * step).ToArray());
		GameObject badge = Obj(type.Name + "Badge", push.transform);
		Label(type.Name + "Count", badge.transform, "");
		type.GetField("_push").SetValue(push, badge);
	}

	static void BuyPanel()
	{
		BuyLevel buy = Obj("BuyLevel", null, typeof(AudioSource)).AddComponent<BuyLevel>();
		buy._clip = Clip("click");
		// The OK button gets no listener here, No calls ButtonNo, and the panel starts hidden.
		buy._panelBuy = Obj("BuyPanel", buy.transform);
		buy._okBuy = UiButton("OK", buy._panelBuy.transform, null, "OK");
		buy._noBuy = UiButton("No", buy._panelBuy.transform, buy.ButtonNo, "No");
		buy._panelBuy.SetActive(false);
	}

	static void Blood()
	{
		Button button = UiButton("BloodBtn", null, null, "");
		// The button's own BloodBtn component has to exist before its method can be added as the
		// listener.
		button.onClick.AddListener(button.gameObject.AddComponent<BloodBtn>().ChangeSlowMo);
	}

	/// <summary>
	/// Unlike the other scenes, Preload does not call Common, so it has no camera or referee.
	/// </summary>
	static void Preload()
	{
		Obj("GoogleAnalytics", null).AddComponent<GoogleAnalyticsV3>();
		Obj("Analytics", null).AddComponent<Analytics>();
		Obj("Ads", null).AddComponent<Ads>();
		Obj("SoundManager", null).AddComponent<SoundManager>();
		Obj("PreLoader", null).AddComponent<PreLoader>();
	}

	static void Menu()
	{
		Common();
		MainMenu menu = Obj("MainMenu", null, typeof(AudioSource)).AddComponent<MainMenu>();
		menu._txtScore = Label("ScoreText", menu.transform, "");
		menu._sfxClick = Clip("click");
		foreach (string key in new[] { "play", "levels", "blood" })
		{
			Label(key + "Label", null, "").gameObject.AddComponent<LocaleString>().Key = key;
		}
		// Level 1 stays open; Level(i + 1) gets a lock named "level" + i costing 100 × i, so
		// Level5 has "level4" at 400.
		for (int i = 0; i < 17; i++)
		{
			// The copy gives each lambda its own index; capturing i directly would give every
			// button the value at the end of the loop.
			int level = i;
			Button button = UiButton("Level" + (i + 1), null, () => menu.NewGame(level), "" + (i + 1));
			if (i > 0) Lock(button, "level" + i, 100 * i);
		}
		// 16 prices from 100 to 1600, one for each locked level.
		Push(typeof(PushLevel), 16, 100);
		BuyPanel();
		Blood();
		Button ads = UiButton("AdsBtn", null, null, "More games");
		ads.onClick.AddListener(ads.gameObject.AddComponent<AdsBtn>().OpenURL);
		Button link = UiButton("LinkButton", null, null, "Like");
		LinkButton linkButton = link.gameObject.AddComponent<LinkButton>();
		linkButton.URL = "https://example.com/ragdoll";
		link.onClick.AddListener(linkButton.OnClick);
		link.gameObject.AddComponent<ButtonEffect>();
		// The menu's ragdoll is an instance of the cached prefab, flagged for the main menu.
		Object.Instantiate(Ragdoll).GetComponent<PlayerForce>()._isMainMenu = true;
	}

	static void Level()
	{
		GameController g = Common();
		LevelSettings levels = Obj("LevelSettings", null).AddComponent<LevelSettings>();
		levels.levels = Enumerable.Repeat(LevelPrefab, 17).ToArray();
		// 19 entries: index 1 is the cannon ragdoll, 0 and 2 to 7 are plain ragdolls, and 8 to 18
		// are vehicles.
		levels.players = Enumerable.Range(0, 19).Select(i => i == 1 ? CannonRagdoll : i < 8 ? Ragdoll : Vehicle).ToArray();
		GameMenu menu = Obj("GameMenu", null, typeof(AudioSource)).AddComponent<GameMenu>();
		menu._sfxClick = Clip("click");
		UiButton("Pause", menu.transform, () => menu.ResumeGame(true), "||");
		UiButton("Resume", menu.transform, () => menu.ResumeGame(false), "Resume");
		Blood();
		GameObject win = Obj("CompleteWin", null);
		CompleteWin complete = win.AddComponent<CompleteWin>();
		complete.numbers = Obj("Numbers", win.transform, typeof(RectTransform), typeof(Text), typeof(Animator));
		complete.numbers.AddComponent<CompleteLevel>();
		Animator clip = complete.numbers.GetComponent<Animator>();
		// The Animator on Numbers sends ChangeNumber twice, then HideNumber, to the CompleteLevel
		// component on the same object.
		Engine.AddAnimationEvent(clip, 1, "ChangeNumber", 2);
		Engine.AddAnimationEvent(clip, 2, "ChangeNumber", 1);
		Engine.AddAnimationEvent(clip, 3, "HideNumber", 0);
		complete._winCon = Obj("WinWindow", win.transform);
		UiButton("Restart", complete._winCon.transform, complete.RestartLevel, "Restart");
		UiButton("BackMenu", complete._winCon.transform, menu.BackMenu, "Menu");
		complete._winCon.SetActive(false);
		win.SetActive(false);
		// The window starts inactive; GameController.TheEnd activates it once the round is over.
		g._completeWin = win;
		Transform shop = g._customize.transform;
		PlayerSettings skins = g.GetComponent<PlayerSettings>();
		// Skins 1 to 5 cost 50 × i, matching the five PushSkin prices from 50 to 250.
		for (int i = 1; i <= 5; i++)
		{
			int skin = i;
			Lock(UiButton("Skin" + i, shop, () => skins.BuySkin(skin)), "skin" + i, 50 * i);
		}
		for (int i = 1; i <= 11; i++)
		{
			// Vehicle i adds player 7 + i, which is 8 to 18, the vehicle entries of the players
			// array.
			int player = 7 + i;
			Lock(UiButton("Vehicle" + i, shop, () => levels.AddPlayer(player)), "veh" + i, 100 * i);
		}
		UiButton("NextPose", shop, levels.NextPose, ">");
		UiButton("BackPose", shop, levels.BackPose, "<");
		Push(typeof(PushSkin), 5, 50);
		Push(typeof(PushVehicle), 11, 100);
		Push(typeof(PushProps), 3, 30);
		BuyPanel();
		PropsSettings props = Obj("PropsSettings", null).AddComponent<PropsSettings>();
		// Entry 0 is null, which means no prop, and is never locked; props 1 to 3 lock at 30, 60
		// and 90, matching PushProps.
		props._props = new[] { null, Piece("Barrel", "Props"), Piece("Crate", "Props"), Piece("Tyre", "Props") };
		GameObject popup = g._propsPanel;
		for (int i = 0; i < props._props.Length; i++)
		{
			int prop = i;
			// Choosing a prop also closes the popup.
			Button button = UiButton("Prop" + i, popup.transform, () => { props.SelectProps(prop); popup.SetActive(false); });
			if (i > 0) Lock(button, "pr" + i, 30 * i);
		}
	}

	static void DemoMode()
	{
		Demo demo = Obj("Demo", null).AddComponent<Demo>();
		demo._img = Obj("Fade", null, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		// Both demo levels are cached assets, so a reload of the demo scene reuses them.
		demo._scenes = new[] { Asset("DemoLevel1", () => BuildDemoLevel("DemoLevel1")), Asset("DemoLevel2", () => BuildDemoLevel("DemoLevel2")) };
		// Common runs after the Demo object is set up, and the controller it returns is switched
		// to demo mode.
		Common()._demoMode = true;
	}
}

/*
 * Plays each game job end to end on top of GameTest: a test seeds saved keys, boots the preload
 * scene into the menu or a level, drives the game with Host text commands such as click, press,
 * release, run, hit, enter and rest, and then reads back widget state, component fields, saved
 * keys and captured console lines. Commands run in order against the engine's clock, so a run step
 * is what lets timers, fades and countdowns move between asserts. Each test sets up every saved
 * key it depends on, since the base clears them before every test.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using CnControls;
using CustomJoystick;
using GUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// One test for each job of shared/JOBS.md, played through the host's scenes and commands.
public class JobTests : GameTest
{
	/// <summary>
	/// Spine body of the ragdoll that the level spawns; used for Rigidbody2D checks and as the
	/// struck body in hit and enter commands.
	/// </summary>
	const string Spine = "Ragdoll(Clone)/spine";

	[Fact]
	public void J1_Start_and_preload()
	{
		// Loads the preload scene and steps a single frame instead of calling Boot, so the asserts
		// see the state just after preload: the menu is loaded but zapusk and Blood still read 0,
		// and only after a reset and a full Boot do both read 1.
		Engine.LoadScene(0);
		Engine.Frame();
		Assert.Equal((int)SceneID.MENU, Application.loadedLevel);
		Assert.Equal(0, Saved("zapusk"));
		Assert.Equal(0, Saved("Blood"));
		Assert.Contains("Analytics: session started", Printed.ToString());
		Assert.True(Appodeal.isLoaded(Appodeal.INTERSTITIAL));
		Engine.Reset();
		Boot();
		Assert.Equal(1, Saved("zapusk"));
		Assert.Equal(1, Saved("Blood"));
	}

	[Fact]
	public void J2_Main_menu()
	{
		PlayerPrefs.SetInt("totalScore", 250);
		Boot();
		Assert.Equal("Score: 250", Get<Text>("ScoreText").text);
		Assert.True(Referee.playing);
		// Expects the menu ragdoll's spine to be moving upward at 30, checked to three decimals,
		// straight after Boot.
		Assert.Equal(30, Get<Rigidbody2D>(Spine).velocity.y, 3);
		Play("click MainMenu PlayClickSound", "click MainMenu ChangeStyle 1");
		Assert.True(Get<AudioSource>("MainMenu").isPlaying);
		Assert.Equal(1, Saved("style"));
		Play("click MainMenu ClearSave");
		Assert.False(PlayerPrefs.HasKey("totalScore"));
		// The ad counter is seeded at 2 so that its expected drop to 0 after NewGame is visible;
		// the array checks curLevel 16, curPlayer 18, veh11 1 and the counter together.
		Ads.Instance._count = 2;
		Play("click MainMenu NewGame 16");
		Assert.Equal(new[] { 16, 18, 1, 0 }, new[] { Saved("curLevel"), Saved("curPlayer"), Saved("veh11"), Ads.Instance._count });
		Assert.Equal((int)SceneID.LEVEL, Application.loadedLevel);
		Assert.True(Shown("Vehicle(Clone)"));
		Play("click MainCamera PlayLevel 1");
		Assert.True(Referee._potemnenie);
		// The 0.3 s run lets the level start advance before ExitGame, after which the test expects
		// both the menu scene and a quit request.
		Play("run 0.3", "click MainMenu ExitGame");
		Assert.Equal((int)SceneID.MENU, Application.loadedLevel);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void J3_Shop()
	{
		PlayerPrefs.SetInt("totalScore", 150);
		Boot();
		// With 150 points the level1 button is usable, level2 and the Level2 card are locked, and
		// the badge counts one affordable item.
		Assert.True(Get<Button>("Level2/level1").interactable);
		Assert.False(Get<Button>("Level3/level2").interactable);
		Assert.False(Get<Button>("Level2").interactable);
		Assert.Equal("1", Get<Text>("PushLevelCount").text);
		// No closes the panel without buying; OK then spends 100 (150 leaves 50), saves level1 as
		// 1, unlocks Level2 and removes the level1 button.
		Play("click Level2/level1", "click No");
		Assert.False(Shown("BuyPanel"));
		Play("click Level2/level1", "click OK");
		Assert.Equal(50, Saved("totalScore"));
		Assert.Equal(1, Saved("level1"));
		Assert.True(Get<Button>("Level2").interactable);
		Assert.False(Shown("BuyPanel"));
		Assert.False(Shown("level1"));
	}

	[Fact]
	public void J4_Level_setup_and_customizing()
	{
		PlayerPrefs.SetInt("curLevel", 3);
		PlayerPrefs.SetInt("curPlayer", 8);
		PlayerPrefs.SetInt("style", 1);
		Boot(2);
		// Saved style 1 shows the retro parts, and curLevel 3 shows a PropsSpot that curLevel 6
		// does not.
		Assert.True(Shown("RetroParts"));
		Assert.False(Shown("ClassicParts"));
		Assert.True(Shown("PropsSpot"));
		Play("click LevelSettings AddLevel 6", "click LevelSettings AddPlayer 0", "run 0.1");
		Assert.Equal(new[] { 6, 0 }, new[] { Saved("curLevel"), Saved("curPlayer") });
		Assert.False(Shown("PropsSpot"));
		Assert.True(Shown("Ragdoll(Clone)"));
		// NextPose goes 0, 1 and back to 0, so there are two poses; BackPose from 0 wraps to 1,
		// and the vehicle is then expected to show Pose2 for saved pose 1.
		Play("click NextPose");
		Assert.Equal(1, Saved("curPose"));
		Play("click NextPose");
		Assert.Equal(0, Saved("curPose"));
		Play("click BackPose", "click LevelSettings BuySkin 8");
		Assert.Equal(1, Saved("curPose"));
		Assert.True(Shown("Vehicle(Clone)/Pose2"));
		Assert.False(Shown("Vehicle(Clone)/Pose1"));
	}

	[Fact]
	public void J5_Launch_and_drive()
	{
		// Saved language EN makes StartText read the English word checked below.
		PlayerPrefs.SetString("SLanguageL", "EN");
		Boot(2);
		Image power = Get<Image>("Indicator");
		Play("press Jump");
		// Holding Jump charges the power indicator, so its fill must differ after 0.1 s.
		float before = power.fillAmount;
		Play("run 0.1");
		Assert.NotEqual(before, power.fillAmount);
		Play("release Jump");
		PlayerForce player = Get<PlayerForce>("Ragdoll(Clone)");
		Rigidbody2D spine = Get<Rigidbody2D>(Spine);
		Assert.False(spine.isKinematic);
		Assert.InRange(player._force, 0.01f, 1500);
		// Launch speed is 0.02 of the charged force, checked to three decimals: a _force of 500
		// would give 10 on x.
		Assert.Equal(player._force * 0.02f, spine.velocity.x, 3);
		Assert.Equal("reset", Get<Text>("StartText").text);
		Assert.False(Shown("Customize"));
		Assert.True(Referee.playing);
		// A second press and release resets the round, which the test expects to raise the ad
		// counter from 0 to 1; 0.6 s later the round is idle and the spine kinematic again.
		Play("press Jump", "release Jump");
		Assert.Equal(1, Ads.Instance._count);
		Play("run 0.6");
		Assert.False(Referee.playing);
		Assert.True(Get<Rigidbody2D>(Spine).isKinematic);
	}

	[Fact]
	public void J6_Injuries_and_effects()
	{
		Boot(2);
		GameController referee = Referee;
		// A hit names the struck body, the object it hits and two numbers; 0 -8 on Ground is
		// expected to give scoreUshiby 4, a dismount, the third child AudioSource playing and a
		// bone child.
		Play("hit " + Spine + " Ground 0 -8");
		Assert.Equal(4, referee.scoreUshiby);
		Assert.True(Get<PlayerForce>("Ragdoll(Clone)").dismount);
		Assert.True(Find("Ragdoll(Clone)").GetComponentsInChildren<AudioSource>()[2].isPlaying);
		Assert.True(Shown(Spine + "/bone"));
		// After 2 s, 0 -40 gives scorePerelomy 63, written as 10 + 53, and slow motion at
		// timeScale 0.2, which is over by 2.2 s later.
		Play("run 2", "hit " + Spine + " Ground 0 -40");
		Assert.Equal(10 + 53, referee.scorePerelomy);
		Assert.True(referee.slowMo);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.True(Find("Ragdoll(Clone)").GetComponent<AudioSource>().isPlaying);
		Play("run 2.2");
		Assert.False(referee.slowMo);
		Assert.Equal(1, Time.timeScale);
		// Two Oil entries set the spine on fire and add 10 to scoreUshiby (4 to 14); the fire is
		// gone after 5.1 s.
		Play("enter " + Spine + " Oil", "enter " + Spine + " Oil");
		Assert.True(Shown(Spine + "/Fire(Clone)"));
		Assert.Equal(14, referee.scoreUshiby);
		Play("run 5.1");
		Assert.False(Shown("Fire(Clone)"));
		// Lightning adds another 10 (14 to 24) and blackens the spine, which is expected to get
		// its colour back within 0.6 s.
		Play("enter " + Spine + " Lightning");
		Assert.Equal(24, referee.scoreUshiby);
		Assert.Equal(Color.black, Get<SpriteRenderer>(Spine).color);
		Assert.True(Get<SpriteRenderer>(Spine + "/HitLightning(Clone)").enabled);
		Play("run 0.6");
		Assert.False(Get<PlayerForce>("Ragdoll(Clone)")._playLightning);
		Assert.NotEqual(Color.black, Get<SpriteRenderer>(Spine).color);
	}

	[Fact]
	public void J7_Round_end()
	{
		PlayerPrefs.SetInt("totalScore", 5);
		Boot(2);
		// Launch, a -8 hit worth 4 points, rest, then 0.9 s: no win screen yet, and at 1.1 s the
		// countdown shows 3.
		Play("press Jump", "release Jump", "hit " + Spine + " Ground 0 -8", "rest", "run 0.9");
		Assert.False(Shown("CompleteWin"));
		Play("run 0.2");
		Assert.Equal("3", Get<Text>("Numbers").text);
		Play("run 1");
		Assert.Equal("2", Get<Text>("Numbers").text);
		Play("run 1");
		Assert.Equal("1", Get<Text>("Numbers").text);
		Play("run 1");
		Assert.True(Shown("WinWindow"));
		Assert.False(Shown("Numbers"));
		Assert.False(Referee.playing);
		// Win adds the round's 4 points to the seeded 5, saving 9, which Restart carries into the
		// next round's totalScore.
		Assert.Equal(9, Saved("totalScore"));
		Play("click Restart", "run 0.6");
		Assert.False(Shown("CompleteWin"));
		Assert.Equal(9, Referee.totalScore);
		// A second round played out, then BackMenu returns to the menu scene.
		Play("press Jump", "release Jump", "rest", "run 1.2", "run 3", "click BackMenu");
		Assert.Equal((int)SceneID.MENU, Application.loadedLevel);
	}

	[Fact]
	public void J8_Skins()
	{
		PlayerPrefs.SetInt("Skin", 1);
		Boot(2);
		PlayerSettings skins = Get<PlayerSettings>("GameController");
		// Saved Skin 1 is expected to give hulk hair, the spine_fat sprite and the two hulk
		// colours on spine2 and Hand_l.
		Assert.True(Shown("Ragdoll(Clone)/Head/HairHulk(Clone)"));
		Assert.Equal("spine_fat", Get<SpriteRenderer>(Spine).sprite.name);
		Assert.Equal(skins._hulkPans, Get<SpriteRenderer>(Spine + "2").color);
		Assert.Equal(skins._hulkColor2, Get<SpriteRenderer>("Ragdoll(Clone)/Hand_l").color);
		// AddFat with 2 is expected to place SpineFat at local (0.22, -0.1, 0).
		Get<Fatman>("Fatman").AddFat(Find(Spine), 2);
		Assert.Equal(new Vector3(0.22f, -0.1f, 0), Find(Spine + "/SpineFat(Clone)").transform.localPosition);
		// BuySkin 5 saves 5 and, after 0.6 s, adds the dead eye, hand and foot and the dead colour
		// on foot_low; ChangeSkin brings Skin back to 0 and a white spine.
		Play("click GameController BuySkin 5", "run 0.6");
		Assert.Equal(5, Saved("Skin"));
		Assert.True(Shown("Ragdoll(Clone)/Head/DeadEye(Clone)"));
		Assert.True(Shown("Ragdoll(Clone)/Hand_r2/DeadHand(Clone)"));
		Assert.True(Shown("Ragdoll(Clone)/foot_l/DeadFoot(Clone)"));
		Assert.Equal(Get<PlayerSettings>("GameController")._deadPans, Get<SpriteRenderer>("Ragdoll(Clone)/foot_low").color);
		Play("click GameController ChangeSkin", "run 0.6");
		Assert.Equal(0, Saved("Skin"));
		Assert.Equal(Color.white, Get<SpriteRenderer>(Spine).color);
	}

	[Fact]
	public void J9_Props()
	{
		Boot(2);
		Play("click PropsIcon");
		Assert.True(Shown("PropsPopup"));
		// SelectProps 2 places a crate on PropsSpot and saves curProps1 as 2; Prop0 removes it,
		// closes the popup and saves 0.
		Play("click PropsSettings SelectProps 2");
		Assert.Equal(Find("PropsSpot").transform.position, Find("Crate(Clone)").transform.position);
		Assert.Equal(2, Saved("curProps1"));
		Play("click Prop0");
		Assert.False(Shown("Crate(Clone)"));
		Assert.False(Shown("PropsPopup"));
		Assert.Equal(0, Saved("curProps1"));
		// Prop 3 saved before RestartLevel is expected to come back as a tyre after the 0.6 s
		// restart.
		Play("click PropsIcon", "click PropsSettings SelectProps 3", "click MainCamera RestartLevel", "run 0.6");
		Assert.True(Shown("Tyre(Clone)"));
	}

	[Fact]
	public void J10_Settings_and_pause()
	{
		PlayerPrefs.SetInt("sound", 1);
		Boot(2);
		// Saved sound 1 is expected to mean a listener volume of 0.
		Assert.Equal(0, AudioListener.volume);
		// BloodBtn turns blood on, saves 1 and labels the button on.
		Play("click BloodBtn");
		Assert.True(Referee.onBlood);
		Assert.Equal(1, Saved("Blood"));
		Assert.Equal("on", Get<Text>("BloodBtnText").text);
		Play("click MainCamera ChangeStyle 1", "click MainCamera OnOverLay");
		Assert.Equal(1, Saved("style"));
		Assert.Contains("event Select style / Retro", Printed.ToString());
		Assert.True(Get<ScreenOverlay>("MainCamera").enabled);
		Assert.Equal(1, Saved("overLay"));
		// While paused a 1 s run must leave Time.time unchanged; after Resume it advances.
		Play("click Pause");
		float time = Time.time;
		Play("run 1");
		Assert.Equal(time, Time.time);
		Play("click Resume", "run 0.1");
		Assert.True(Time.time > time);
		Play("click GameMenu PlayClickSound");
		Assert.True(Get<AudioSource>("GameMenu").isPlaying);
		Play("click GameMenu ExitGame", "click GameMenu BackMenu");
		Assert.True(Engine.QuitRequested);
		Assert.Equal((int)SceneID.MENU, Application.loadedLevel);
	}

	[Fact]
	public void J11_Level_hazards()
	{
		Boot(2);
		// Before launch the RedHand force is off; 0.5 s after launch it is on with the hand below
		// 12, the pedal rotated and the press between 26.01 and 29 on x.
		Assert.False(Get<ConstantForce2D>("RedHand").enabled);
		Assert.True(Get<SliderJoint2D>("Press").useMotor);
		Play("press Jump", "release Jump", "run 0.5");
		Assert.True(Get<ConstantForce2D>("RedHand").enabled);
		Assert.True(Find("RedHand").transform.position.y < 12);
		Assert.NotEqual(Quaternion.identity, Find("Pedal").transform.rotation);
		Assert.InRange(Find("PressPingPong").transform.position.x, 26.01f, 29);
		float speed = Get<Rigidbody2D>(Spine).velocity.x;
		Play("enter " + Spine + " Nitro");
		// Nitro adds exactly 10 to the spine's x speed.
		Assert.Equal(speed + 10, Get<Rigidbody2D>(Spine).velocity.x, 3);
		// A StickBot1 trigger entered by the ragdoll spine wakes both bots, making their spines
		// non-kinematic.
		Play("enter StickBot1 " + Spine, "run 0.1");
		Assert.False(Get<Rigidbody2D>("StickBot1/spine").isKinematic);
		Assert.False(Get<Rigidbody2D>("StickBot2/spine").isKinematic);
		// ChangeLevel swaps the Slope layout for Stairs.
		Play("click TestLevel ChangeLevel");
		Assert.True(Shown("Stairs"));
		Assert.False(Shown("Slope"));
	}

	[Fact]
	public void J12_Demo()
	{
		// Loads the demo scene directly, with no Boot or menu.
		Engine.LoadScene(Scenes.DemoScene);
		Demo demo = Get<Demo>("Demo");
		// Sets _timerSlowMo to 100 on every demo level's wheel before any frame; slow motion is
		// then triggered explicitly by the TriggerSlowmo entry.
		foreach (GameObject level in demo._scenes) level.GetComponentInChildren<DemoWheel>()._timerSlowMo = 100;
		Play("run 0.5");
		// _curLevel is read through Private since it is not public; the first level is kept to
		// check that it is destroyed by 6 s.
		GameObject first = Private<GameObject>(demo, "_curLevel");
		Assert.True(Get<AudioSource>("DemoVehicle").mute);
		Assert.True(Get<WheelJoint2D>("DemoVehicle/WheelFront").motor.motorSpeed > 0);
		Assert.Equal(0, demo._img.color.a, 3);
		Play("run 5.5");
		// Uses == null rather than Assert.Null because a destroyed UnityEngine.Object compares
		// equal to null through its == operator while the reference itself is still set.
		Assert.True(first == null);
		Assert.NotNull(Private<GameObject>(demo, "_curLevel"));
		// TriggerSlowmo drops timeScale to 0.05 and RestartLevel sets it back to 1.
		Play("enter DemoVehicle/Cart TriggerSlowmo");
		Assert.Equal(0.05f, Time.timeScale);
		Play("click MainCamera RestartLevel");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void J13_Ads_links_and_analytics()
	{
		// Ads.Instance exists before any scene is loaded and logs that it was created
		// automatically.
		Assert.NotNull(Ads.Instance);
		Assert.Contains("Ads was generated automatically", Printed.ToString());
		Engine.Reset();
		// Saved consentValue 1 is why no not-personalised line may appear below.
		PlayerPrefs.SetInt("consentValue", 1);
		Boot(2);
		Assert.Contains("Analytics: screen Main Menu", Printed.ToString());
		Assert.Contains("Analytics: screen Level 1 Classic", Printed.ToString());
		// Seeded at 1, the ad counter shows no interstitial after the first round's reset but does
		// after the second, and is 0 again afterwards.
		Ads.Instance._count = 1;
		Play("press Jump", "release Jump", "press Jump", "release Jump", "run 0.6");
		Assert.DoesNotContain("interstitial", Printed.ToString());
		Play("press Jump", "release Jump", "press Jump", "release Jump", "run 0.6");
		Assert.Contains("Appodeal: interstitial shown", Printed.ToString());
		Assert.DoesNotContain("not personalised", Printed.ToString());
		Assert.Equal(0, Ads.Instance._count);
		// Scene loads must not leave a second Ads object.
		Assert.Single(Object.FindObjectsOfType(typeof(Ads)));
		Analytics analytics = Get<Analytics>("Analytics");
		// Each Analytics method logs its category, the name given, Default Description and 0.
		analytics.BuyAnimation("a");
		analytics.BuyItems("b");
		analytics.EventGame("c");
		analytics.BuyRealPurchase("d");
		foreach (string line in new[] { "Animation Category / a", "Items Category / b", "Event / c", "Purchase Category / d" })
			Assert.Contains("Analytics: event " + line + " / Default Description / 0", Printed.ToString());
		// From the menu, AdsBtn and LinkButton each log one OpenURL, checked below.
		Play("click GameMenu BackMenu", "click AdsBtn", "click LinkButton");
		Assert.Contains("OpenURL: market://details?id=com.example.ragdollgame", Printed.ToString());
		Assert.Contains("OpenURL: https://example.com/ragdoll", Printed.ToString());
	}

	[Fact]
	public void J14_Words_and_buttons()
	{
		// With no saved language, the first GetWord picks Russian from the system language and
		// saves RU; an unknown key comes back as itself.
		Engine.SystemLanguage = SystemLanguage.Russian;
		Assert.Equal("Играть", LocalizationManager.instance.GetWord("play"));
		Assert.Equal("RU", PlayerPrefs.GetString("SLanguageL"));
		Assert.Equal("missing", LocalizationManager.instance.GetWord("missing"));
		PlayerPrefs.SetString("SLanguageL", "EN");
		Boot();
		Assert.Equal("Play", Get<Text>("playLabel").text);
		Play("click LinkButton onPointerDown");
		// Pointer down on LinkButton shrinks its text to 0.75, pointer up restores 1.
		Assert.Equal(Vector3.one * 0.75f, Find("LinkButton/LinkButtonText").transform.localScale);
		Play("click LinkButton onPointerUp");
		Assert.Equal(Vector3.one, Find("LinkButton/LinkButtonText").transform.localScale);
	}

	[Fact]
	public void J15_On_screen_controls()
	{
		// Built by hand with no scene; tagged MainCamera so Camera.main returns it.
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		SensitiveJoystick stick = new GameObject("Stick").AddComponent<SensitiveJoystick>();
		stick.SensitivityCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 2, 2));
		FourWayController mover = new GameObject("Mover").AddComponent<FourWayController>();
		stick.OnPointerDown(new PointerEventData { position = new Vector2(100, 100) });
		// A 25-pixel drag to the left of the press point is expected to read -0.25 on Horizontal
		// and 0 on Vertical, and one frame then moves the mover -0.02 on x.
		stick.OnDrag(new PointerEventData { position = new Vector2(75, 100) });
		Assert.Equal(-0.25f, CnInputManager.GetAxis("Horizontal"), 4);
		Assert.Equal(0, CnInputManager.GetAxis("Vertical"));
		Engine.Frame();
		Assert.Equal(new Vector3(-0.02f, 0, 0), mover.transform.position);
		// After release the axes are idle, so a further frame leaves the mover where it was.
		stick.OnPointerUp(new PointerEventData());
		Engine.Frame();
		Assert.Equal(new Vector3(-0.02f, 0, 0), mover.transform.position);
		// With the camera turned 90 degrees about y, its right axis points to world -z, so a drag
		// to the right moves the mover to -0.02 on z.
		Camera.main.transform.rotation = Quaternion.Euler(0, 90, 0);
		stick.OnPointerDown(new PointerEventData { position = new Vector2(100, 100) });
		stick.OnDrag(new PointerEventData { position = new Vector2(125, 100) });
		Engine.Frame();
		Assert.Equal(-0.02f, mover.transform.position.z, 4);
	}
}

/*
 * Checks the narrower rules and error paths under the jobs: how hits, tags and saved keys change
 * bounce, score, blood, bots and purchases, and how the level's vehicle and camera react. Scene
 * tests boot a level and drive Host commands as the job tests do; the input tests load no scene
 * and instead build bare GameObjects, set device axes and buttons through Engine and call pointer
 * handlers directly.
 */
using CnControls;
using CustomJoystick;
using Examples.Scenes.TouchpadCamera;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Copy._2D;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest
{
	/// <summary>
	/// Spine of the rider on the vehicle; tests that use it seed curPlayer 8 first.
	/// </summary>
	const string Rider = "Vehicle(Clone)/spine";

	[Fact]
	public void Body_steps_scale_with_forceBounce_per_tag()
	{
		PlayerPrefs.SetInt("curPlayer", 8);
		Boot(2);
		Body spine = Get<Body>(Rider);
		PlayerForce vehicle = Get<PlayerForce>("Vehicle(Clone)");
		// Hitting the rider's own cart gives a bounce of 50 with no dismount and no score.
		Play("hit " + Rider + " Vehicle(Clone)/Cart 0 -4");
		Assert.Equal(50, spine._forceBounce);
		Assert.False(vehicle.dismount);
		Assert.Equal(0, Referee.scoreUshiby);
		// Ground drops the bounce to 2, dismounts and scores 1; the same cart hit afterwards gives
		// 4, not 50.
		Play("hit " + Rider + " Ground 0 -4");
		Assert.Equal(2, spine._forceBounce);
		Assert.True(vehicle.dismount);
		Assert.Equal(1, Referee.scoreUshiby);
		Play("hit " + Rider + " Vehicle(Clone)/Cart 0 -4");
		Assert.Equal(4, spine._forceBounce);
	}

	[Fact]
	public void Blood_off_hides_only_the_blood()
	{
		Boot(2);
		// With blood off a -20 hit still shows the hit particle and scores 18, but shows no blood.
		Referee.onBlood = false;
		Play("hit Ragdoll(Clone)/spine Ground 0 -20");
		Assert.False(Shown("Blood(Clone)"));
		Assert.True(Shown("HitParticle(Clone)"));
		Assert.Equal(18, Referee.scorePerelomy);
		Play("run 2");
		Referee.onBlood = true;
		// With blood back on, even a 0 -1 Saw hit shows blood.
		Play("hit Ragdoll(Clone)/spine Saw 0 -1");
		Assert.True(Shown("Blood(Clone)"));
	}

	[Fact]
	public void Stick_bots_wake_on_foreign_tags_and_lose_limbs()
	{
		Boot(2);
		// Neither Ground nor the other bot's spine wakes StickBot1, which stays kinematic.
		Play("enter StickBot1 Ground", "enter StickBot1 StickBot2/spine", "run 0.1");
		Assert.True(Get<Rigidbody2D>("StickBot1/spine").isKinematic);
		// A 0 -44 head hit removes the head's hinge but adds nothing to the player's scores.
		Play("hit StickBot1/Head Ground 0 -44");
		Assert.Null(Get<HingeJoint2D>("StickBot1/Head"));
		Assert.Equal(0, Referee.scorePerelomy + Referee.scoreUshiby);
	}

	[Fact]
	public void PlayerSound_pitches_its_two_voices()
	{
		Boot(2);
		AudioSource[] voices = Find("Ragdoll(Clone)").GetComponentsInChildren<AudioSource>();
		// Indices follow GetComponentsInChildren order: the second and third sources.
		Assert.Equal(0.1f, voices[1].pitch);
		Assert.Equal(1.5f, voices[2].pitch);
	}

	[Fact]
	public void Round_never_ends_before_the_launch()
	{
		Boot(2);
		// Resting without a launch must not start the win countdown that J7 sees after 1.1 s.
		Play("rest", "run 2");
		Assert.False(Shown("CompleteWin"));
	}

	[Fact]
	public void Buy_refuses_a_short_score_and_level_badges_count_what_it_buys()
	{
		PlayerPrefs.SetInt("totalScore", 150);
		Boot();
		// Buy is called directly on level2, which 150 cannot pay for: score and keys stay as they
		// were.
		Get<ButtonLevel>("Level3/level2").Buy();
		Assert.Equal(150, Saved("totalScore"));
		Assert.False(PlayerPrefs.HasKey("level2"));
		Engine.LoadScene(2);
		Play("run 0.1");
		// With 150, three skins and one vehicle are counted; buying skin2 for 100 leaves 50, after
		// which one skin is counted and the vehicle badge is hidden.
		Assert.Equal("3", Get<Text>("PushSkinCount").text);
		Assert.Equal("1", Get<Text>("PushVehicleCount").text);
		Play("click Skin2/skin2", "click OK");
		Assert.Equal(50, Saved("totalScore"));
		Assert.Equal("1", Get<Text>("PushSkinCount").text);
		Assert.False(Shown("PushVehicleBadge"));
		Assert.Equal("1", Get<Text>("PushPropsCount").text);
	}

	[Fact]
	public void Overlay_and_style_start_from_saved_keys()
	{
		PlayerPrefs.SetInt("overLay", 1);
		PlayerPrefs.SetInt("style", 1);
		Boot(2);
		// Both saved keys apply at boot: overlay on and the Retro screen name; OnOverLay turns it
		// off and saves 0.
		Assert.True(Get<ScreenOverlay>("MainCamera").enabled);
		Assert.Contains("Analytics: screen Level 1 Retro", Printed.ToString());
		Play("click MainCamera OnOverLay");
		Assert.False(Get<ScreenOverlay>("MainCamera").enabled);
		Assert.Equal(0, Saved("overLay"));
	}

	[Fact]
	public void Vehicle_spins_up_and_dismounts()
	{
		PlayerPrefs.SetInt("curPlayer", 8);
		Boot(2);
		Play("press Jump", "release Jump", "run 0.2");
		// 0.2 s after launch the dismount button is up and the front wheel motor runs forward.
		Assert.True(Shown("DismountButton"));
		Assert.True(Get<WheelJoint2D>("Vehicle(Clone)/WheelFront").motor.motorSpeed > 0);
		float lift = Get<Rigidbody2D>(Rider).velocity.y;
		Play("click Vehicle(Clone) ManualDismount");
		// ManualDismount adds exactly 2 to the rider's upward speed, frees Hand_l and hides the
		// button.
		Assert.Equal(lift + 2, Get<Rigidbody2D>(Rider).velocity.y, 3);
		Assert.False(Get<DistanceJoint2D>("Vehicle(Clone)/Hand_l").enabled);
		Assert.False(Shown("DismountButton"));
		// After a restart the Dismount button input path is expected to break the rider's
		// FixedJoint2D and set dismount.
		Play("click MainCamera RestartLevel", "run 0.6", "press Jump", "release Jump", "press Dismount", "release Dismount");
		Assert.False(Get<FixedJoint2D>(Rider).enabled);
		Assert.True(Get<PlayerForce>("Vehicle(Clone)").dismount);
	}

	[Fact]
	public void Camera_follows_the_head_and_zooms_with_speed()
	{
		PlayerPrefs.SetInt("curPlayer", 1);
		Boot(2);
		Transform camera = Find("MainCamera").transform;
		float x = camera.position.x;
		Assert.Equal(10, Get<Camera>("MainCamera").orthographicSize);
		Play("press Jump", "release Jump", "run 1");
		Assert.True(camera.position.x > x + 1);
		// One second after launch the camera has moved more than 1 on x and zoomed out past size
		// 10.
		Assert.True(Get<Camera>("MainCamera").orthographicSize > 10);
	}

	[Fact]
	public void Axes_fall_back_to_the_device_and_the_joystick_stays_in_its_circle()
	{
		// With no joystick active, Horizontal reads the device axis.
		Engine.SetAxis("Horizontal", 0.5f);
		Assert.Equal(0.5f, CnInputManager.GetAxis("Horizontal"));
		SimpleJoystick stick = new GameObject("Stick").AddComponent<SimpleJoystick>();
		stick.OnPointerDown(new PointerEventData { position = Vector2.zero });
		// A drag of (300, 400) is 500 long, so clamping to the unit circle gives (0.6, 0.8).
		stick.OnDrag(new PointerEventData { position = new Vector2(300, 400) });
		Assert.Equal(0.6f, CnInputManager.GetAxis("Horizontal"), 4);
		Assert.Equal(0.8f, CnInputManager.GetAxis("Vertical"), 4);
		// Disabling the stick hands Horizontal back to the device value 0.5.
		stick.gameObject.SetActive(false);
		Assert.Equal(0.5f, CnInputManager.GetAxis("Horizontal"));
	}

	[Fact]
	public void Dpad_releases_only_the_pointer_that_pressed()
	{
		Dpad pad = new GameObject("Dpad").AddComponent<Dpad>();
		pad.DpadAxis = new DpadAxis[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject button = new GameObject("Axis" + i, typeof(RectTransform));
			button.SetActive(false);
			pad.DpadAxis[i] = button.AddComponent<DpadAxis>();
			pad.DpadAxis[i].AxisName = "Vertical";
			// Button 0 sits at y 50 with multiplier 1, button 1 at y -50 with -1; each is 40 wide,
			// so button 0 covers x -20 to 20 and y 30 to 70.
			pad.DpadAxis[i].AxisMultiplier = 1 - 2 * i;
			button.transform.position = new Vector3(0, 50 - 100 * i, 0);
			((RectTransform)button.transform).sizeDelta = new Vector2(40, 40);
			button.SetActive(true);
		}
		// (5, 45) lies inside button 0, giving Vertical 1; a release from pointer 2 is ignored and
		// only pointer 1 clears it to 0.
		pad.OnPointerDown(new PointerEventData { position = new Vector2(5, 45), pointerId = 1 });
		Assert.Equal(1, CnInputManager.GetAxis("Vertical"));
		pad.OnPointerUp(new PointerEventData { pointerId = 2 });
		Assert.Equal(1, CnInputManager.GetAxis("Vertical"));
		pad.OnPointerUp(new PointerEventData { pointerId = 1 });
		Assert.Equal(0, CnInputManager.GetAxis("Vertical"));
	}

	[Fact]
	public void FourWay_tie_keeps_the_earlier_direction()
	{
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		Transform mover = new GameObject("Mover").AddComponent<FourWayController>().transform;
		Engine.SetAxis("Horizontal", 0.5f);
		Engine.SetAxis("Vertical", 0.5f);
		Engine.Frame();
		// Equal axes of 0.5 are expected to give one step of 0.02 along z only.
		Assert.Equal(new Vector3(0, 0, 0.02f), mover.position);
	}

	class Rig : PivotBasedCameraRig
	{
		/// <summary>
		/// An empty FollowTarget makes the rig concrete, so the test checks only how it finds its
		/// pivot and camera.
		/// </summary>
		protected override void FollowTarget(float deltaTime) { }
	}

	[Fact]
	public void Example_controllers_move_by_the_axes()
	{
		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// Horizontal -1 and Jump held, then one 0.04 s run drives all three example controllers at
		// once.
		Engine.SetAxis("Horizontal", -1);
		RotateCamera rotate = new GameObject("Rotate").AddComponent<RotateCamera>();
		rotate.OriginTransform = new GameObject("Origin").transform;
		Transform walker = new GameObject("Walker").AddComponent<ThidPersonExampleController>().transform;
		PlatformerCharacter2D runner = new GameObject("Runner").AddComponent<Platformer2DUserControl>().GetComponent<PlatformerCharacter2D>();
		Engine.SetButton("Jump", true);
		Engine.Run(0.04f);
		Assert.True(rotate.OriginTransform.forward.x < 0);
		Assert.Equal(-0.4f, walker.position.x, 4);
		// The runner is expected to move at -10 on x, jump at 8 on y and flip its x scale to -1.
		Assert.Equal(-10, runner.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(8, runner.GetComponent<Rigidbody2D>().velocity.y, 3);
		Assert.Equal(-1, runner.transform.localScale.x);
		// Camera under Pivot under Rig: the rig is expected to pick up the pivot as its child and
		// the camera below it, read through Private since both fields are not public.
		GameObject pivot = new GameObject("Pivot"), rigObject = new GameObject("Rig");
		camera.transform.parent = pivot.transform;
		pivot.transform.parent = rigObject.transform;
		Rig rig = rigObject.AddComponent<Rig>();
		Assert.Same(pivot.transform, Private<Transform>(rig, "m_Pivot"));
		Assert.Same(camera.transform, Private<Transform>(rig, "m_Cam"));
	}
}

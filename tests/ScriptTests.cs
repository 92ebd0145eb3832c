// Each test runs through the example's own scene and the frame loop.
// The engine stand-in's state is static, so these run one at a time in this one class.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptTests
{
	/// <summary>
	/// Sends a message to a named scene object; the argument is null when the caller passes none.
	/// </summary>
	static void Send(string _obj, string _method, object _arg = null)
	{
		Scenes.Find(_obj).SendMessage(_method, _arg);
	}

	/// <summary>
	/// Reads only world x. The page tests use it to tell a page's slid-in x of 0.5 from its
	/// slid-out x of 1.5.
	/// </summary>
	static float X(string _obj)
	{
		return Scenes.Find(_obj).transform.position.x;
	}

	static bool Shown(string _obj)
	{
		return Scenes.Find(_obj).guiTexture.enabled;
	}

	/// <summary>
	/// Sets the pointer position and the button-up flag, then runs exactly one frame in which the
	/// scripts can read them.
	/// </summary>
	static void Click(float _x, float _y)
	{
		Input.mousePosition = new Vector3(_x, _y, 0);
		Input.mouseButtonUp = true;
		Scenes.Frames(1);
	}

	/// <summary>
	/// Replaces the whole touch array with a single finger whose id is 0, so each call describes
	/// the only touch seen in that frame.
	/// </summary>
	static void Finger(TouchPhase _phase, float _x, float _y)
	{
		Input.touches = new[] { new Touch { fingerId = 0, phase = _phase, position = new Vector2(_x, _y) } };
		Scenes.Frames(1);
	}

	/// <summary>
	/// Takes the car position once, then checks over ten frames that the camera keeps the same
	/// distance to it (to three decimals) while actually moving, which is what circling the car
	/// looks like.
	/// </summary>
	static void AssertOrbits(Transform _camera)
	{
		var car = Scenes.Find("car").transform.position;
		var before = _camera.position;
		Scenes.Frames(10);
		Assert.Equal(Vector3.Distance(before, car), Vector3.Distance(_camera.position, car), 3);
		Assert.NotEqual(before, _camera.position);
	}

	[Fact]
	public void MenuIntroMovesTheCameraInOpensTheIntroAndOrbits()
	{
		// Clears the three control flags first, because static state outlives a test; the later
		// check that sv_btnController is true then comes from this run.
		StaticVariables.sv_btnController = StaticVariables.sv_tiltControl = StaticVariables.sv_steeringControl = false;
		Scenes.Menu();
		var camera = Scenes.Find("camera").transform;
		var start = camera.position;
		Scenes.Frames(45);
		Assert.True(camera.GetComponent<InCamera>().enabled);
		Assert.NotEqual(start, camera.position);
		// After 45 frames the intro page is still at its outside x of 1.5; by 120 frames it has
		// slid in to 0.5.
		Assert.Equal(1.5f, X("intro"), 3);
		Scenes.Frames(75);
		Assert.Equal(0.5f, X("intro"), 3);
		Assert.False(camera.GetComponent<InCamera>().enabled);
		Assert.True(StaticVariables.sv_btnController);
		AssertOrbits(camera);
	}

	[Fact]
	public void SettingsAndStoreFollowTheirPathAndSwapPagesAndRemoveUIBringsTheButtonsBack()
	{
		foreach (var page in new[] { "Settings", "Store" })
		{
			Scenes.Menu();
			Scenes.Frames(120);
			Send("camera", page + "Cam");
			Assert.False(Shown("settingsbtn") || Shown("storebtn") || Shown("moregamesbtn"));
			Scenes.Frames(60);
			// GetPath needs the named path to be registered, because Last() fails on a null
			// result. The iTween move starts from the current position and ends on the path's last
			// node once its time is up, so 60 frames must cover delay plus time.
			Assert.Equal(iTweenPath.GetPath("Cam" + page).Last(), Scenes.Find("camera").transform.position);
			// The lower-cased message prefix doubles as the page's object name, "settings" or
			// "store".
			Assert.Equal(0.5f, X(page.ToLower()), 3);
			Assert.Equal(1.5f, X("intro"), 3);
			// The test expects argument 1 to slide the open page out and bring the three option
			// buttons back within 30 frames.
			Send("menu", "RemoveUI", 1);
			Scenes.Frames(30);
			Assert.Equal(1.5f, X(page.ToLower()), 3);
			Assert.True(Shown("settingsbtn") && Shown("storebtn") && Shown("moregamesbtn"));
		}
	}

	[Fact]
	public void GameModeOpensItsPageAndStopsBothButtonEffects()
	{
		Scenes.Menu();
		Scenes.Frames(120);
		Send("unlockcars", "BtnEffectOn");
		Send("camera", "GameModeCam");
		Scenes.Frames(60);
		Assert.Equal(0.5f, X("gamemode"), 3);
		Assert.Equal(1.5f, X("carselect"), 3);
		// Checks three frames in a row, so a scale effect still running would show up as a changed
		// scale in at least one of them.
		for (int i = 0; i < 3; i++)
		{
			Scenes.Frames(1);
			Assert.Equal(Vector3.one, Scenes.Find("removeads").transform.localScale);
			Assert.Equal(Vector3.one, Scenes.Find("unlockcars").transform.localScale);
		}
	}

	[Fact]
	public void CarSelectionResetsToCar01AndShowsTheVehicleSliderAfterASecond()
	{
		Scenes.Menu();
		Scenes.Frames(120);
		Send("camera", "GameModeCam");
		Scenes.Frames(60);
		// Sets a non-default car first, so the reset to Car01 and index 0 can be observed.
		StaticVariables.sv_carSelected = "Car03";
		StaticVariables.sv_carSelectedNumber = 2;
		Send("camera", "CarSelection");
		Scenes.Frames(60);
		Assert.Equal(0.5f, X("carselect"), 3);
		Assert.Equal(1.5f, X("gamemode"), 3);
		Assert.Equal("Car01", StaticVariables.sv_carSelected);
		Assert.Equal(0, StaticVariables.sv_carSelectedNumber);
		// The slider is still inactive 60 frames after the selection and becomes active 35 frames
		// later.
		Assert.False(Scenes.Find("vehicleslider").activeSelf);
		Scenes.Frames(35);
		Assert.True(Scenes.Find("vehicleslider").activeSelf);
		Scenes.Frames(100);
		Assert.Equal(0, Scenes.Find("finger").guiTexture.color.a);
		Assert.Equal(1, Scenes.Find("kmtext").guiTexture.color.a);
	}

	[Fact]
	public void BackingOutReturnsToTheOrbitingIntroAndOnlyKnownPagesChange()
	{
		Scenes.Menu();
		Scenes.Frames(120);
		Send("camera", "SettingsCam");
		Scenes.Frames(60);
		// Argument 7 is expected to leave the settings page in place with the option buttons
		// hidden.
		Send("menu", "RemoveUI", 7);
		Scenes.Frames(30);
		Assert.Equal(0.5f, X("settings"), 3);
		Assert.False(Shown("settingsbtn"));
		Send("menu", "RemoveUI", 1);
		Send("camera", "IntroCam");
		Scenes.Frames(90);
		Assert.Equal(0.5f, X("intro"), 3);
		AssertOrbits(Scenes.Find("camera").transform);
		// The two waits bracket the slide-out: the intro is still in at 29 frames and out by 59.
		Send("menu", "RemoveUI", 0);
		Scenes.Frames(29);
		Assert.Equal(0.5f, X("intro"), 3);
		Scenes.Frames(30);
		Assert.Equal(1.5f, X("intro"), 3);
	}

	[Fact]
	public void OptionSliderFlipsItsButtonsAndHidesOrRestoresTheOptions()
	{
		Scenes.Menu();
		foreach (var button in new[] { "slideup", "slidedown" })
		{
			var method = button == "slideup" ? "SliderBtnUp" : "SliderBtnDown";
			// Each message flips its button's visibility, and sending it a second time restores
			// the starting state.
			bool before = Shown(button);
			Send("menu", method);
			Assert.NotEqual(before, Shown(button));
			Send("menu", method);
			Assert.Equal(before, Shown(button));
		}
		var menu = Scenes.Find("menu").GetComponent<MenuHandler>();
		Send("menu", "RemoveOptionBtn");
		Assert.False(Shown("settingsbtn") || Shown("storebtn") || Shown("moregamesbtn"));
		// Assert.Same compares references, so the slider must hold exactly that texture instance.
		Assert.Same(menu.mtex_sliderBtn, menu.mgui_slider.texture);
		Send("menu", "SliderBtnDown");
		Assert.True(Shown("settingsbtn") && Shown("storebtn") && Shown("moregamesbtn"));
		Assert.Same(menu.mtex_slider, menu.mgui_slider.texture);
	}

	[Fact]
	public void StartGameLoadsForCar01ButNotForALockedOrUnknownCar()
	{
		// With all prefs deleted, only Car01 is expected to load; RedSUV is treated as locked and
		// Truck as unknown.
		PlayerPrefs.DeleteAll();
		Scenes.Menu();
		StaticVariables.sv_gameModeSelected = "TimeTrial";
		foreach (var car in new[] { "Car01", "RedSUV", "Truck" })
		{
			// Both outputs are nulled on every pass, so a load from an earlier car cannot satisfy
			// the check for the next one.
			Application.loadedLevelName = null;
			StaticVariables.sv_LoadScene = null;
			StaticVariables.sv_carSelected = car;
			Send("menu", "StartGame");
			Assert.Equal(car == "Car01" ? "LoadingScene" : null, Application.loadedLevelName);
			Assert.Equal(car == "Car01" ? "TimeTrial" : null, StaticVariables.sv_LoadScene);
		}
	}

	[Fact]
	public void PromoCodeUnlocksEveryCar()
	{
		PlayerPrefs.DeleteAll();
		Scenes.Menu();
		// After the promo handler runs, each of the ten car flags is 1 and both unlock counts are
		// 10, so a car that fails on clean prefs now loads.
		Send("menu", "CallPlayerPrefs");
		var flags = new[] { GameSaveData.prefs_v1, GameSaveData.prefs_v2, GameSaveData.prefs_v3, GameSaveData.prefs_v4, GameSaveData.prefs_v5,
			GameSaveData.prefs_v6, GameSaveData.prefs_v7, GameSaveData.prefs_v8, GameSaveData.prefs_v9, GameSaveData.prefs_v10 };
		Assert.All(flags, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
		Assert.Equal(10, PlayerPrefs.GetInt(GameSaveData.prefs_unlockedLevels));
		Assert.Equal(10, PlayerPrefs.GetInt(GameSaveData.prefs_unlockedCars));
		Application.loadedLevelName = null;
		StaticVariables.sv_carSelected = "ArmyJeep";
		Send("menu", "StartGame");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
	}

	[Fact]
	public void SignInButtonShowsSignInAfterOneCheck()
	{
		Scenes.Menu();
		var menu = Scenes.Find("menu").GetComponent<MenuHandler>();
		Scenes.Frames(120);
		Assert.Same(menu.mtex_signIn, menu.btn_signIn.texture);
		// Clearing the texture and sending MenuUI again shows the sign-in texture is not applied a
		// second time.
		menu.btn_signIn.texture = null;
		Send("camera", "MenuUI");
		Assert.Null(menu.btn_signIn.texture);
	}

	[Fact]
	public void SoundButtonTapMutesAndUnmutesAndATapOutsideDoesNothing()
	{
		SoundControl.Sound = true;
		AudioListener.volume = 1;
		Scenes.Menu();
		var sound = Scenes.Find("soundbtn").GetComponent<SoundControl>();
		// One frame passes before clicking. The click at (100, 100) misses the button; the two
		// clicks at (1216, 648) toggle the sound off and back on.
		Scenes.Frames(1);
		Click(100, 100);
		Assert.True(SoundControl.Sound);
		Click(1216, 648);
		Assert.False(SoundControl.Sound);
		Assert.Equal(0, AudioListener.volume);
		Assert.Same(sound.Sound_Off_Texture, sound.Btn_Sound.texture);
		Click(1216, 648);
		Assert.True(SoundControl.Sound);
		Assert.Equal(1, AudioListener.volume);
		Assert.Same(sound.Sound_On_Texture, sound.Btn_Sound.texture);
	}

	[Fact]
	public void SteeringWheelTurnsWithTheFingerClampsAndReturnsWhenReleased()
	{
		Scenes.Level();
		Scenes.Frames(1);
		Finger(TouchPhase.Began, 213, 278);
		Finger(TouchPhase.Moved, 313, 178);
		// Rounded to whole degrees: the first drag turns the wheel to -90.
		Assert.Equal(-90, SteeringGUI.wheelAngle, 0);
		Finger(TouchPhase.Moved, 283, 108);
		// The further drag would go past the limit, so it is clamped to -100, which a frame later
		// gives a steer value of -1.
		Assert.Equal(-100, SteeringGUI.wheelAngle);
		Scenes.Frames(1);
		Assert.Equal(-1, SteeringGUI.SteerAngle);
		Finger(TouchPhase.Ended, 283, 108);
		Scenes.Frames(30);
		// After the finger lifts, the wheel is back at 0 within 30 frames.
		Assert.Equal(0, SteeringGUI.wheelAngle);
	}

	[Fact]
	public void RainTogglesWithItsSoundAndTheLightFollows()
	{
		Scenes.Level();
		var light = Scenes.Find("light").GetComponent<Light>();
		var sound = Scenes.Find("rainsound").audio;
		Scenes.Frames(302);
		Assert.True(Scenes.Find("rainfx").activeSelf && sound.isPlaying);
		Scenes.Frames(60);
		Assert.InRange(light.intensity, 0.1f, 0.3f);
		Scenes.Frames(240);
		Assert.False(Scenes.Find("rainfx").activeSelf || sound.isPlaying);
		float dark = light.intensity;
		Scenes.Frames(60);
		Assert.True(light.intensity > dark);
	}

	[Fact]
	public void PickupTurnsEightyDegreesASecondAboutUp()
	{
		Scenes.Level();
		Scenes.Frames(60);
		var rotation = Scenes.Find("pickup").transform.rotation;
		// A turn of θ about the up axis has w = cos(θ/2) and y = sin(θ/2). After 60 frames the
		// expected turn is 80 degrees, so the half-angle is 40.
		Assert.Equal(Math.Cos(40 * Math.PI / 180), rotation.w, 3);
		Assert.Equal(Math.Sin(40 * Math.PI / 180), rotation.y, 3);
	}

	[Fact]
	public void CheckpointCountsOnlyThePlayerAndThenGoes()
	{
		Scenes.Level();
		Scenes.Frames(1);
		var savePoint = Scenes.Find("savepoint");
		// Adds a collider to the pickup so it can enter the trigger as a non-player. The savepoint
		// must stay, and the saved position must stay zero.
		savePoint.SendMessage("OnTriggerEnter", Scenes.Find("pickup").AddComponent<Collider>());
		Scenes.Frames(1);
		Assert.NotNull(Scenes.Find("savepoint"));
		Assert.Equal(Vector3.zero, LevelManager.mscript_levelManager.mv_savedPosi);
		savePoint.SendMessage("OnTriggerEnter", Scenes.Find("player").GetComponent<Collider>());
		// The saved position updates as soon as the message is handled, but the savepoint is only
		// gone after the next frame.
		Assert.Equal(savePoint.transform.position, LevelManager.mscript_levelManager.mv_savedPosi);
		Scenes.Frames(1);
		Assert.Null(Scenes.Find("savepoint"));
	}

	[Fact]
	public void LevelObjectivesSetCheckpointsTimerAndStartOrJustTheStart()
	{
		Scenes.Level();
		var manager = GameManager.mstatic_gameManager;
		var player = Scenes.Find("player").transform;
		var start = Scenes.Find("start").transform;
		Assert.Equal(3, manager.mf_CheckPoints);
		Assert.Equal(90, manager.mf_levelTime);
		Assert.Equal(start.position, player.position);
		Assert.Equal(start.rotation, player.rotation);
		Scenes.Frames(60);
		// Sixty frames take one unit off the 90 level time.
		Assert.Equal(89, manager.mf_levelTime, 2);
		player.position = Vector3.zero;
		var objectives = Scenes.Find("objectives");
		// Toggling the object off and on re-runs its setup with the timer off: the player goes
		// back to the start, but the time is not reset.
		objectives.GetComponent<SetLevelObjectives>().mb_timer = false;
		objectives.SetActive(false);
		objectives.SetActive(true);
		Assert.Equal(start.position, player.position);
		Assert.Equal(89, manager.mf_levelTime, 2);
	}
}

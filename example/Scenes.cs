// The engine's part that a loaded scene plays: the menu and level scenes, built as Unity would
// load them, each object inactive until its fields are set, then woken in order.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Gives the first object with exactly this name, in creation order, so of two objects with the
	/// same name the older wins; gives null if none matches.
	/// </summary>
	public static GameObject Find(string _name)
	{
		return Engine.ml_objects.FirstOrDefault(o => o.name == _name);
	}

	/// <summary>
	/// Each step is 1/60 s, so frames 60 moves Time.time on by about one second.
	/// </summary>
	public static void Frames(int _count)
	{
		for (int i = 0; i < _count; i++)
		{
			Engine.Frame(1 / 60f);
		}
	}

	static GameObject Make(string _name, float _x = 0, float _y = 0, float _z = 0)
	{
		var obj = new GameObject(_name);
		// Deactivated before any component is added, so AddComponent runs no Awake or OnEnable
		// while the scene's fields are still unset; Wake activates it later.
		obj.SetActive(false);
		obj.transform.position = new Vector3(_x, _y, _z);
		return obj;
	}

	/// <summary>
	/// The x and y are viewport fractions, as GetScreenRect reads them; the texture takes the
	/// object's name so that printed values show which one it is.
	/// </summary>
	static GUITexture Gui(string _name, float _x, float _y)
	{
		var gui = Make(_name, _x, _y).AddComponent<GUITexture>();
		gui.texture = new Texture2D { name = _name };
		return gui;
	}

	static UIparent Panel(string _name)
	{
		// Starts at 1.5, 0.5, its out position off the right edge; MoveInGUI slides it to the
		// centre.
		var panel = Make(_name, 1.5f, 0.5f).AddComponent<UIparent>();
		panel.mv_inPosi = new Vector3(0.5f, 0.5f, 0);
		panel.mv_outPosi = new Vector3(1.5f, 0.5f, 0);
		return panel;
	}

	static void Path(string _name, params Vector3[] _nodes)
	{
		var path = Make(_name).AddComponent<iTweenPath>();
		path.pathName = _name;
		path.nodes.AddRange(_nodes);
	}

	static void Wake()
	{
		// ToList copies the list, because Awake or OnEnable may create objects and a list changed
		// during foreach throws; objects made that way are not activated here. Objects wake in
		// creation order, after every field above is set.
		foreach (var obj in Engine.ml_objects.ToList())
		{
			obj.SetActive(true);
		}
	}

	public static void Menu()
	{
		// Removes the previous scene's objects and routines and resets the time.
		Engine.Clear();
		var camera = Make("camera", 0, 4, -12);
		var intro = camera.AddComponent<ShowCarIntro>();
		intro.mscript_cam = camera.AddComponent<InCamera>();
		// Disabled before waking, so the camera does not ease in until InCamera is enabled.
		intro.mscript_cam.enabled = false;
		intro.mscript_cam.mt_inPosi = Make("camin", 0, 1.5f, -5).transform;
		intro.mt_car = Make("car").transform;
		intro.mt_iniCam = Make("inicam", 0, 2, -7).transform;
		intro.mt_settingsLook = Make("settingslook", 6, 1, 0).transform;
		intro.mt_storeLook = Make("storelook", -6, 1, 0).transform;
		intro.mt_GameModeLook = Make("gamemodelook", 0, 1, 6).transform;
		// At the origin, where the car object also stands.
		intro.mt_CarSelectionLook = Make("carselectionlook", 0, 0, 0).transform;
		intro.mt_dummy = Make("dummy").transform;
		intro.menubg = Gui("menubg", 0.5f, 0.5f).gameObject;
		intro.modebg = Gui("modebg", 0.5f, 0.5f).gameObject;
		Path("CamSettings", new Vector3(3, 2, -6), new Vector3(4, 1.5f, -3));
		Path("CamStore", new Vector3(-3, 2, -6), new Vector3(-4, 1.5f, -3));
		Path("CamGameMode", new Vector3(2, 3, -2), new Vector3(0, 3, 2));
		Path("CamCarSelection", new Vector3(1, 2, -4), new Vector3(0, 1.5f, -4));

		var menu = Make("menu").AddComponent<MenuHandler>();
		menu.ms_introUI = Panel("intro");
		menu.ms_optionUI = Panel("option");
		menu.ms_settingsUI = Panel("settings");
		menu.ms_storeUI = Panel("store");
		menu.ms_gameModeUI = Panel("gamemode");
		menu.ms_carSelectUI = Panel("carselect");
		menu.mgui_slider = Gui("slider", 0.1f, 0.9f);
		menu.mg_slider = menu.mgui_slider.gameObject;
		menu.btn_slideUp = Gui("slideup", 0.1f, 0.95f).gameObject;
		menu.btn_slideDown = Gui("slidedown", 0.1f, 0.85f).gameObject;
		menu.mg_vehicleSlider = Make("vehicleslider", 0.5f, 0.2f);
		menu.mg_kmText = Gui("kmtext", 0.9f, 0.92f).gameObject;
		menu.mg_lockText = Gui("locktext", 0.19f, 0.27f).gameObject;
		menu.btn_Setting = Gui("settingsbtn", 0.1f, 0.8f);
		menu.btn_store = Gui("storebtn", 0.1f, 0.7f);
		menu.btn_MoreGame = Gui("moregamesbtn", 0.1f, 0.6f);
		menu.mgui_finger = Gui("finger", 0.5f, 0.3f);
		menu.btn_signIn = Gui("signin", 0.9f, 0.1f);
		menu.mtex_slider = new Texture2D { name = "slider" };
		menu.mtex_sliderBtn = new Texture2D { name = "sliderbtn" };
		menu.mtex_signIn = new Texture2D { name = "signin" };
		menu.mtex_signOut = new Texture2D { name = "signout" };
		menu.mscript_RemoveAds = Gui("removeads", 0.8f, 0.9f).gameObject.AddComponent<BtnEffect>();
		menu.mscript_UnlockCars = Gui("unlockcars", 0.8f, 0.8f).gameObject.AddComponent<BtnEffect>();
		// No field holds the credits panel; Credits puts itself in mscript_abt when its OnEnable
		// runs during Wake.
		Panel("credits").gameObject.AddComponent<Credits>();
		Make("sounds").AddComponent<SoundsManager>()._afterStart = new AudioClip { name = "afterstart" };

		var soundBtn = Gui("soundbtn", 0.95f, 0.9f);
		// Centres a 64-pixel square on the point: at 0.95, 0.9 on the 1280 by 720 screen the rect
		// starts at 1216 - 32 = 1184 and 648 - 32 = 616.
		soundBtn.pixelInset = new Rect(-32, -32, 64, 64);
		var sound = soundBtn.gameObject.AddComponent<SoundControl>();
		sound.Btn_Sound = soundBtn;
		sound.Sound_On_Texture = new Texture2D { name = "soundon" };
		sound.Sound_Off_Texture = new Texture2D { name = "soundoff" };
		Wake();
	}

	public static void Level()
	{
		Engine.Clear();
		var player = Make("player");
		// The PlayerBody tag and the Collider let trigger savepoint player pass the player's
		// collider.
		player.tag = "PlayerBody";
		player.AddComponent<Collider>();
		Make("gamemanager").AddComponent<GameManager>().mt_player = player.transform;
		Make("levelmanager").AddComponent<LevelManager>();
		var start = Make("start", 10, 0, 5);
		start.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		var objectives = Make("objectives").AddComponent<SetLevelObjectives>();
		objectives.mf_thisLevelPoints = 3;
		objectives.mb_timer = true;
		objectives.mf_setTime = 90;
		objectives.mt_startPosi = start.transform;
		Make("savepoint", 20, 0, 5).AddComponent<SavePoint>().gameObject.AddComponent<Collider>();

		var rain = Make("rain").AddComponent<RainInScene>();
		rain.mf_rainTime = 5;
		// A child of rain; Wake activates it after rain because it was made later, and Clear
		// removes it along with its parent.
		Make("rainfx").transform.parent = rain.transform;
		var light = Make("light");
		// FindGameObjectWithTag finds tagged objects only after Wake has made them active.
		light.tag = "Light";
		light.AddComponent<Light>().intensity = 0.5f;
		var rainSound = Make("rainsound");
		rainSound.tag = "RainSound";
		rainSound.AddComponent<AudioSource>();
		Make("pickup").AddComponent<RotateObj>();
		Make("wheel").AddComponent<SteeringGUI>().wheelTexture = new Texture2D { name = "wheel" };
		Wake();
	}
}

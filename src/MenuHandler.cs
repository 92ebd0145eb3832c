/*
 * Drives the main menu's GUI layer: it slides UIparent panels in and out, toggles the slider and
 * option buttons, and fades the car-selection text. Control arrives mostly from ShowCarIntro,
 * whose camera tweens finish by calling IntroUI, SettingsPage, StorePage, GameMode or CarSelection
 * here, while ShowCarIntro is reached back through its static handle. Settings and store panels
 * open after a 0.05 s coroutine wait, and the vehicle slider appears 1 s after car selection
 * unless VehicleInVisible stops that coroutine first. StartGame reads the selected car from
 * StaticVariables and loads the loading scene only for the first car or a car whose PlayerPrefs
 * key equals 1.
 */
using UnityEngine;
using System.Collections;

public class MenuHandler : MonoBehaviour 
{
	/// <summary>
	/// Static handle set by the first instance to be enabled and cleared again on disable;
	/// ShowCarIntro calls the menu through it, so it is null whenever this component is disabled.
	/// </summary>
	public static MenuHandler mscript_menu;
	/// <summary>
	/// UIs
	/// </summary>
	public UIparent ms_introUI;
	public UIparent ms_optionUI;
	public UIparent ms_settingsUI;
	public UIparent ms_storeUI;
	public UIparent ms_gameModeUI;
	public UIparent ms_carSelectUI;
	/// <summary>
	/// Gameobjects
	/// </summary>
	public GameObject mg_slider;
	public GameObject btn_slideUp;
	public GameObject btn_slideDown;
	public GameObject mg_vehicleSlider;
	public GameObject mg_kmText;
	public GameObject mg_lockText;
	/// <summary>
	/// GUI textures
	/// </summary>
	public GUITexture btn_Setting;
	public GUITexture btn_store;
	public GUITexture btn_MoreGame;
	public GUITexture mgui_slider;
	public GUITexture mgui_finger;
	public GUITexture btn_signIn;
	/// <summary>
	/// Textures
	/// </summary>
	public Texture mtex_slider;
	public Texture mtex_sliderBtn;
	public Texture mtex_signOut;
	public Texture mtex_signIn;
	/// <summary>
	/// Scripts
	/// </summary>
	public BtnEffect mscript_RemoveAds;
	public BtnEffect mscript_UnlockCars;
	/// <summary>
	/// Vector3
	/// </summary>
	private Vector3 mv_kmtext;
	private Vector3 mv_lockText;
	/// <summary>
	/// Attributes
	/// </summary>
	private bool mb_signedInCheck;

	void OnEnable ()
	{
		if (mscript_menu == null)
		{
			mscript_menu = this;
		}
	}

	void OnDisable ()
	{
		if (mscript_menu != null)
		{
			mscript_menu = null;
		}
	}
	
	void Awake () 
	{	
	}
	
	void Start () 
	{
		mb_signedInCheck = false;
		// Zero-time fades make both car-selection texts invisible at once; they stay hidden until
		// VehicleVisible fades them back in.
		CarSelectionTextNo();
		mv_kmtext = new Vector3(0.9f, 0.92f, 5);
		mv_lockText = new Vector3(0.19f, 0.27f, 5);
		mg_vehicleSlider.SetActive(false);
		// Ensures one control scheme is chosen: if none of the three flags is set, the button
		// controller becomes the default.
		if(!StaticVariables.sv_btnController && !StaticVariables.sv_tiltControl && !StaticVariables.sv_steeringControl)
		{
			StaticVariables.sv_btnController = true;
		}
		PromiseAdsManager.Instance.ShowAd(GameState.MENU);
	}

	void Update () 
	{
	}

	public void IntroUI()
	{
		// Returning to the intro slides out settings, store and game mode, then re-aims the camera
		// at the car through ShowCarIntro.LookAtCar.
		this.ms_settingsUI.MoveOutGUI();
		this.ms_storeUI.MoveOutGUI ();
		this.ms_gameModeUI.MoveOutGUI ();
		this.ms_introUI.MoveInGUI();
		this.mscript_RemoveAds.BtnEffectOn();
		ShowCarIntro.mscript_camControl.LookAtCar();
		// SliderBtnUp flips the slide-up button's visibility rather than setting it, so its state
		// after IntroUI depends on its state before.
		SliderBtnUp();
		if(!mb_signedInCheck)
		{
			CheckGoogleSignedIn();
		}
	}

	public void OptionIn()
	{
	}

	public void SliderBtnDown()
	{
		// Toggles the slide-down button, then restores the closed slider texture and re-enables
		// the three option buttons that RemoveOptionBtn disabled.
		if(btn_slideDown.guiTexture.enabled==true)
		{
			btn_slideDown.guiTexture.enabled=false;
		}
		else
		{
			btn_slideDown.guiTexture.enabled=true;
		}
		this.mgui_slider.texture = mtex_slider;
		btn_Setting.enabled=true;
		btn_MoreGame.enabled=true;
		btn_store.enabled=true;
	}
	public void OptionOut()
	{
		print("Out");
	}

	public void SliderBtnUp()
	{
		mscript_RemoveAds.BtnEffectOn();
		if(btn_slideUp.guiTexture.enabled==true)
		{
			btn_slideUp.guiTexture.enabled=false;
		}
		else
		{
			btn_slideUp.guiTexture.enabled=true;
		}
	}

	public void SettingsPage()
	{
		mscript_RemoveAds.BtnEffectOff();
		// The remove-ads effect is switched off first; the intro panel is swapped for settings
		// only after a 0.05 s coroutine wait.
		StartCoroutine(SettingsDelay(0.05f));
	}

	IEnumerator SettingsDelay(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		this.ms_introUI.MoveOutGUI();
		this.ms_settingsUI.MoveInGUI ();
	}

	public void StorePage()
	{
		mscript_RemoveAds.BtnEffectOff();
		// Same delayed swap as SettingsPage, bringing in the store panel instead.
		StartCoroutine(StoreDelay(0.05f));
	}

	IEnumerator StoreDelay(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		this.ms_introUI.MoveOutGUI();
		this.ms_storeUI.MoveInGUI ();
	}

	void RemoveSlider()
	{
		this.ms_introUI.MoveOutGUI ();
	}

	public void GameMode()
	{
		AudioSource.PlayClipAtPoint(SoundsManager._instance._afterStart,Vector3.zero);
		mscript_RemoveAds.BtnEffectOff();
		mscript_UnlockCars.BtnEffectOff();
		// Entering game mode hides the slide-up button outright instead of toggling it, and slides
		// the car-select panel out so the game-mode panel is the one shown.
		btn_slideUp.guiTexture.enabled=false;
		this.ms_gameModeUI.MoveInGUI ();
		this.ms_carSelectUI.MoveOutGUI ();
	}

	public void CarSelection()
	{
		// Text positions are reset before the panel slides in; the text stays transparent until
		// VehicleVisible fades it in.
		mg_kmText.transform.position = mv_kmtext;
		mg_lockText.transform.position = mv_lockText;
		this.ms_gameModeUI.MoveOutGUI ();
		this.ms_carSelectUI.MoveInGUI ();
		// Fades the finger hint to transparent over 0.5 s, starting after a 2 s delay.
		iTween.FadeTo(mgui_finger.gameObject, iTween.Hash("alpha", 0, "time", 0.5f, "delay", 2f));
		// Selection restarts at the first car, index 0, every time this page opens.
		StaticVariables.sv_carSelected = "Car01";
		StaticVariables.sv_carSelectedNumber = 0;
		// Started by name so VehicleInVisible can cancel it with StopCoroutine("VehicleVisible");
		// Unity stops a coroutine by string only when it was started by string.
		StartCoroutine("VehicleVisible", 1f);
	}

	/// <summary>
	/// _page picks the panel to close: 0 intro (through Invoke after 0.5 s), 1 settings, credits
	/// and store together, 2 game mode, 3 car selection; any other value does nothing. Each handled
	/// case re-enables the three option buttons.
	/// </summary>
	public void RemoveUI(int _page)
	{
		if(_page == 0)
		{
			Invoke("RemoveSlider", 0.5f);
			btn_MoreGame.enabled=true;
			btn_Setting.enabled=true;
			btn_store.enabled=true;
		}
		else if(_page == 1)
		{
			ms_settingsUI.MoveOutGUI();
			Credits.mscript_abt.RemoveCredits();
			ms_storeUI.MoveOutGUI();
			btn_MoreGame.enabled=true;
			btn_Setting.enabled=true;
			btn_store.enabled=true;
		}
		else if(_page == 2)
		{
			ms_gameModeUI.MoveOutGUI();
			btn_MoreGame.enabled=true;
			btn_Setting.enabled=true;
			btn_store.enabled=true;
		}
		else if(_page == 3)
		{
			ms_carSelectUI.MoveOutGUI();
			btn_MoreGame.enabled=true;
			btn_Setting.enabled=true;
			btn_store.enabled=true;
		}
	}

	IEnumerator VehicleVisible(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		mscript_UnlockCars.BtnEffectOn();
		mg_vehicleSlider.SetActive(true);
		CarSelecttionTextShow();
	}

	public void VehicleInVisible()
	{
		// Cancels a pending VehicleVisible so the slider and text do not appear if the player
		// leaves car selection within its 1 s wait.
		StopCoroutine("VehicleVisible");
		mg_vehicleSlider.SetActive(false);
	}

	public void CarSelecttionTextShow()
	{
		// Fades both texts to full alpha over 0.5 s; CarSelectionTextNo below is the instant,
		// zero-alpha counterpart.
		iTween.FadeTo(mg_kmText.gameObject, iTween.Hash("alpha", 1, "time", 0.5, "delay", 0));
		iTween.FadeTo(mg_lockText.gameObject, iTween.Hash("alpha", 1, "time", 0.5, "delay", 0));
	}

	public void CarSelectionTextNo()
	{
		iTween.FadeTo(mg_kmText.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0));
		iTween.FadeTo(mg_lockText.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0));
	}

	public void StopRemoveAdsAnimation()
	{
		mscript_RemoveAds.BtnEffectOff();
	}

	public void StopCarUnlockAnimation()
	{
		mscript_UnlockCars.BtnEffectOff();
	}

	public void RemoveOptionBtn()
	{
		// Disables the three option buttons and swaps the slider to its button texture;
		// SliderBtnDown and RemoveUI undo this.
		btn_Setting.enabled=false;
		btn_MoreGame.enabled=false;
		btn_store.enabled=false;
		mgui_slider.texture = mtex_sliderBtn;
	}

	public void StartGame()
	{

		// A null selection is treated as the first car, which has no unlock check. Each other car
		// loads only when its own key is 1: "Car03" with prefs_v3 at 1 loads, while prefs_v3 at 0,
		// or a name not listed, falls through and the method returns with no scene change.
		if(StaticVariables.sv_carSelected == null || StaticVariables.sv_carSelected == "Car01")
		{
			StaticVariables.sv_carSelected = "Car01";
			// The chosen game mode is copied into sv_LoadScene before LoadingScene is loaded.
			StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
			Application.LoadLevel ("LoadingScene");
		}
		else if(StaticVariables.sv_carSelected == "Car02" && PlayerPrefs.GetInt(GameSaveData.prefs_v2) == 1)
		{
			StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
			Application.LoadLevel ("LoadingScene");
		}
		else if(StaticVariables.sv_carSelected == "Car03" && PlayerPrefs.GetInt(GameSaveData.prefs_v3) == 1)
		{
			StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
			Application.LoadLevel ("LoadingScene");
		}
		else if(StaticVariables.sv_carSelected == "FastCar" && PlayerPrefs.GetInt(GameSaveData.prefs_v4) == 1)
		{
			StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
			Application.LoadLevel ("LoadingScene");
		}
		else if(StaticVariables.sv_carSelected == "BlackSUV" && PlayerPrefs.GetInt(GameSaveData.prefs_v5) == 1)
		{
			StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
			Application.LoadLevel ("LoadingScene");
		}
		else if(StaticVariables.sv_carSelected == "RedSUV" && PlayerPrefs.GetInt(GameSaveData.prefs_v6) == 1)
		{
			StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
			Application.LoadLevel ("LoadingScene");
		}
		else if(StaticVariables.sv_carSelected == "GreenJeep" && PlayerPrefs.GetInt(GameSaveData.prefs_v7) == 1)
		{
			StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
			Application.LoadLevel ("LoadingScene");
		}
		else if(StaticVariables.sv_carSelected == "RedJeep" && PlayerPrefs.GetInt(GameSaveData.prefs_v8) == 1)
		{
			StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
			Application.LoadLevel ("LoadingScene");
		}
		else if(StaticVariables.sv_carSelected == "BlueJeep" && PlayerPrefs.GetInt(GameSaveData.prefs_v9) == 1)
		{
			StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
			Application.LoadLevel ("LoadingScene");
		}
		else if(StaticVariables.sv_carSelected == "ArmyJeep" && PlayerPrefs.GetInt(GameSaveData.prefs_v10) == 1)
		{
			StaticVariables.sv_LoadScene = StaticVariables.sv_gameModeSelected;
			Application.LoadLevel ("LoadingScene");
		}
	}

	public void CallPlayerPrefs()
	{
		// Writes 1 to every vehicle key prefs_v1 through prefs_v10 and sets both unlocked counts
		// to 10, so each unlock check in StartGame passes afterwards.
		Debug.Log("U have entered PROMOCODE");
		PlayerPrefs.SetInt(GameSaveData.prefs_v1, 1);
		PlayerPrefs.SetInt(GameSaveData.prefs_v2, 1);
		PlayerPrefs.SetInt(GameSaveData.prefs_v3, 1);
		PlayerPrefs.SetInt(GameSaveData.prefs_v4, 1);
		PlayerPrefs.SetInt(GameSaveData.prefs_v5, 1);
		PlayerPrefs.SetInt(GameSaveData.prefs_v6, 1);
		PlayerPrefs.SetInt(GameSaveData.prefs_v7, 1);
		PlayerPrefs.SetInt(GameSaveData.prefs_v8, 1);
		PlayerPrefs.SetInt(GameSaveData.prefs_v9, 1);
		PlayerPrefs.SetInt(GameSaveData.prefs_v10, 1);
		PlayerPrefs.SetInt(GameSaveData.prefs_unlockedLevels, 10);
		PlayerPrefs.SetInt(GameSaveData.prefs_unlockedCars, 10);
	}

	/// <summary>
	/// The button shows the sign-in texture while signed out and the sign-out texture while signed
	/// in.
	/// </summary>
	public void GoogleSignedOut()
	{
		btn_signIn.texture = mtex_signIn;
	}
	public void GoogleSignedIn()
	{
		btn_signIn.texture = mtex_signOut;
	}
	public void CheckGoogleSignedIn()
	{
		// Reads Social.localUser.authenticated at call time only; later changes in sign-in state
		// show only if GoogleSignedIn or GoogleSignedOut is called directly.
		if(Social.localUser.authenticated)
		{
			GoogleSignedIn();
		}
		else
		{
			GoogleSignedOut();
		}
		mb_signedInCheck = true;
	}
}

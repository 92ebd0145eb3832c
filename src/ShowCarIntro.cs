/*
 * Moves the menu camera between viewpoints around a showcase car and opens the matching
 * MenuHandler page when each move finishes. Update applies per-frame motion from boolean flags: it
 * orbits the car or eases toward mt_iniCam, then slerps the rotation toward the first flagged look
 * target, with the car checked first. The *Cam methods set those flags, swap the menubg and modebg
 * fades, and start an iTween path whose completion calls a *UI method here that forwards to
 * MenuHandler.mscript_menu. Start begins a chain, CameraIn to CallMenu to RevolveIntro to
 * RotateDelay to RevolveNow, that ends with the camera orbiting.
 */
using UnityEngine;
using System.Collections;

public class ShowCarIntro : MonoBehaviour 
{
	/// <summary>
	/// Static handle set by the first enabled instance; MenuHandler.IntroUI uses it to call
	/// LookAtCar.
	/// </summary>
	public static ShowCarIntro mscript_camControl;
	public Transform mt_car;
	public Transform mt_iniCam;
	public Transform mt_settingsLook;
	public Transform mt_storeLook;
	public Transform mt_GameModeLook;
	public Transform mt_CarSelectionLook;
	private bool mb_introDisplay;
	private bool mb_rotateArnd;
	private bool mb_lookSettings;
	private bool mb_lookStore;
	private bool mb_lookGM;
	private bool mb_lookCS;
	private bool mb_iniCamPosi;
	public InCamera mscript_cam;
	public GameObject menubg;
	public GameObject modebg;
	public Transform mt_dummy;

	void OnEnable ()
	{
		if (mscript_camControl == null)
		{
			mscript_camControl = this;
		}
	}

	void OnDisable ()
	{
		if (mscript_camControl != null)
		{
			mscript_camControl = null;
		}
	}

	void Start () 
	{
		StaticVariables.sv_cameraInPosi = true;
		// Relies on MenuHandler having been enabled before this Start runs; otherwise mscript_menu
		// is still null here.
		MenuHandler.mscript_menu.CarSelectionTextNo();
		StartCoroutine(CameraIn(0.5f));

	}

	void Update () 
	{
		// Orbiting wins over easing toward mt_iniCam, and RevolveNow clears mb_iniCamPosi when it
		// starts the orbit. The orbit turns 15 degrees per second about the up axis through the
		// car, in the direction set by the negated vector.
		if(mb_rotateArnd)
		{
			transform.RotateAround(mt_car.position, -Vector3.up, 15*Time.deltaTime);
		}
		else if(mb_iniCamPosi)
		{
			transform.position = Vector3.Lerp(transform.position, mt_iniCam.position, Time.deltaTime*0.5f);
		}

		// Only the first set flag in this chain steers the rotation, so mb_introDisplay must be
		// cleared before any page target can take effect. With Time.deltaTime*0.5 as the factor,
		// at 60 fps each frame closes about 0.8% of the remaining angle, so the view eases in
		// without snapping.
		if(mb_introDisplay)
		{
			var rot = Quaternion.LookRotation(mt_car.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 0.5f);
		}
		else if(mb_lookSettings)
		{
			var rot = Quaternion.LookRotation(mt_settingsLook.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 0.5f);
		}
		else if(mb_lookStore)
		{
			var rot = Quaternion.LookRotation(mt_storeLook.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 0.5f);
		}
		else if(mb_lookGM)
		{
			var rot = Quaternion.LookRotation(mt_GameModeLook.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 0.5f);
		}
		else if(mb_lookCS)
		{
			var rot = Quaternion.LookRotation(mt_CarSelectionLook.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * 0.5f);
		}
	}

	/// <summary>
	/// Each forwarder is named as an iTween OnComplete callback below and hands control to the
	/// matching MenuHandler page.
	/// </summary>
	public void MenuUI()
	{
		MenuHandler.mscript_menu.IntroUI();
	}

	public void SettingsUI()
	{
		MenuHandler.mscript_menu.SettingsPage();
	}

	public void StoreUI()
	{
		MenuHandler.mscript_menu.StorePage();
	}

	public void GameModeUI()
	{
		MenuHandler.mscript_menu.GameMode();
	}

	public void CarSelectionUI()
	{
		MenuHandler.mscript_menu.CarSelection();
	}

	public void SettingsCam()
	{
		mb_rotateArnd = false;
		mb_introDisplay = false;
		mb_lookSettings = true;
		mb_iniCamPosi = false;
		// Zero-time fades swap the backgrounds at once, showing modebg and hiding menubg.
		iTween.FadeTo(modebg.gameObject, iTween.Hash("alpha", 1, "time", 0, "delay", 0, "easetype", iTween.EaseType.easeInOutSine));
		iTween.FadeTo(menubg.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0, "easetype", iTween.EaseType.easeInOutSine));
		MenuHandler.mscript_menu.RemoveOptionBtn();
		// Follows the "CamSettings" path in 0.5 s; when the move completes, iTween calls
		// SettingsUI on this object, which opens the settings page.
		iTween.MoveTo(gameObject, iTween.Hash("Name", "CameraSettings", "Path", iTweenPath.GetPath("CamSettings"), "time", 0.5, "delay", 0, "easetype", iTween.EaseType.easeOutSine, "OnComplete", "SettingsUI", "OnCompleteTarget", gameObject));
	}

	public void StoreCam()
	{
		mb_rotateArnd = false;
		mb_introDisplay = false;
		mb_lookStore = true;
		mb_iniCamPosi = false;
		iTween.FadeTo(modebg.gameObject, iTween.Hash("alpha", 1, "time", 0, "delay", 0, "easetype", iTween.EaseType.easeInOutSine));
		iTween.FadeTo(menubg.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0, "easetype", iTween.EaseType.easeInOutSine));
		MenuHandler.mscript_menu.RemoveOptionBtn();
		iTween.MoveTo(gameObject, iTween.Hash("Name", "CameraStore", "Path", iTweenPath.GetPath("CamStore"), "time", 0.5, "delay", 0, "easetype", iTween.EaseType.easeOutSine, "OnComplete", "StoreUI", "OnCompleteTarget", gameObject));
	}

	public void GameModeCam()
	{
		// Disables InCamera, hides the vehicle slider and car text, and cancels any pending
		// VehicleVisible before the game-mode move starts.
		mscript_cam.enabled = false;
		mb_rotateArnd = false;
		mb_introDisplay = false;
		mb_lookCS = false;
		mb_lookGM = true;
		mb_iniCamPosi = false;
		iTween.FadeTo(menubg.gameObject, iTween.Hash("alpha", 0, "time", 0, "delay", 0, "easetype", iTween.EaseType.easeInOutSine));
		iTween.FadeTo(modebg.gameObject, iTween.Hash("alpha", 1, "time", 0, "delay", 0, "easetype", iTween.EaseType.easeInOutSine));
		MenuHandler.mscript_menu.RemoveOptionBtn();
		MenuHandler.mscript_menu.VehicleInVisible();
		MenuHandler.mscript_menu.CarSelectionTextNo();
		iTween.MoveTo(gameObject, iTween.Hash("Name", "CameraGameMode", "Path", iTweenPath.GetPath("CamGameMode"), "time", 0.5, "delay", 0, "easetype", iTween.EaseType.easeOutSine, "OnComplete", "GameModeUI", "OnCompleteTarget", gameObject));
	}

	public void CarSelection()
	{
		// Switches the look target from game mode to car selection only; the orbit and intro flags
		// stay as GameModeCam left them.
		mb_lookGM = false;
		mb_lookCS = true;
		mb_iniCamPosi = false;
		iTween.MoveTo(gameObject, iTween.Hash("Name", "CameraCarSelection", "Path", iTweenPath.GetPath("CamCarSelection"), "time", 0.5, "delay", 0, "easetype", iTween.EaseType.easeOutSine, "OnComplete", "CarSelectionUI", "OnCompleteTarget", gameObject));
	}

	/// <summary>
	/// Clears all page look targets and turns the car look and easing toward mt_iniCam back on; the
	/// orbit flag is left alone, so a running orbit still wins in Update.
	/// </summary>
	public void LookAtCar()
	{
		mb_lookStore = false;
		mb_lookSettings = false;
		mb_lookGM = false;
		mb_lookCS = false;
		mb_introDisplay = true;
		mb_iniCamPosi = true;
	}

	public void RevolveNow()
	{
		mb_iniCamPosi = false;
		mb_rotateArnd = true;
	}
	
	public void RevolveIntro()
	{
		MenuUI();
		StartCoroutine(RotateDelay(0.5f));
	}

	public void IntroCam()
	{
		iTween.FadeTo(menubg.gameObject, iTween.Hash("alpha", 1, "time", 0, "delay", 0, "easetype", iTween.EaseType.easeInOutSine));
		LookAtCar();
		// This tween moves mt_dummy, not the camera, to mt_iniCam over 0.5 s, and its completion
		// calls RevolveIntro; the camera itself is eased toward mt_iniCam by Update.
		iTween.MoveTo(mt_dummy.gameObject, iTween.Hash("x", mt_iniCam.position.x, "y", mt_iniCam.position.y, "z", mt_iniCam.position.z, "time", 0.5, "delay", 0, "easetype", iTween.EaseType.easeOutCirc, "OnComplete", "RevolveIntro", "OnCompleteTarget", gameObject));
	}

	// Delay for going to Intro Animation
	IEnumerator CallMenu(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		RevolveIntro();
	}

	public void MoveCameraFront()
	{
		// Same dummy move with zero time, so RevolveIntro follows almost at once.
		iTween.MoveTo(mt_dummy.gameObject, iTween.Hash("x", mt_iniCam.position.x, "y", mt_iniCam.position.y, "z", mt_iniCam.position.z, "time", 0, "delay", 0, "easetype", iTween.EaseType.easeOutSine, "OnComplete", "RevolveIntro", "OnCompleteTarget", gameObject));
	}

	IEnumerator CameraIn(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		// After the first 0.5 s wait, turns on InCamera and the car look, then CallMenu runs
		// RevolveIntro after another 0.5 s.
		mscript_cam.enabled=true;
		mb_introDisplay = true;
		StartCoroutine(CallMenu(0.5f));
	}

	IEnumerator RotateDelay(float _delay)
	{
		// Disables InCamera and eases toward mt_iniCam for _delay seconds before RevolveNow
		// switches to orbiting.
		mscript_cam.enabled=false;//Revolving camera is on
		mb_iniCamPosi = true;
		yield return new WaitForSeconds(_delay);
		RevolveNow();
	}
}

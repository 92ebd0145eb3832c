/*
 * Toggles global audio when a left-click is released inside Btn_Sound: the static Sound flag flips
 * and AudioListener.volume goes to 0 or 1. Update redraws this object's own GUITexture from the
 * flag every frame, so other code that sets Sound changes the icon but not the volume.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour 
{
	public GUITexture Btn_Sound;
	public Texture Sound_Off_Texture;
	public Texture Sound_On_Texture;
	public static bool Sound = true;
	void Start () 
	{
		guiTexture.texture = Sound_On_Texture;
	}

	void Update () 
	{
		if (Sound == true) 
		{
			guiTexture.texture = Sound_On_Texture;
		}
		if (Sound == false) 
		{
			guiTexture.texture = Sound_Off_Texture;
		}

		if(Input.GetMouseButtonUp(0))
		{
			MouseButtonClick(Input.mousePosition);
		}
	}
	void MouseButtonClick(Vector3 MousePosi)
	{
		// The click counts only while Btn_Sound's object is active in the hierarchy.
		if(Btn_Sound.GetScreenRect().Contains(MousePosi) && Btn_Sound.gameObject.activeInHierarchy==true)
		{
			if (Sound == true)
			{
				Sound = false;
				guiTexture.texture = Sound_Off_Texture;
				AudioListener.volume=0;
				print("Sound Off");
			}
			
			else
			{
				Sound = true;
				guiTexture.texture = Sound_On_Texture;
				AudioListener.volume=1;
				print("Sound On");
			}
			
		}
	}
}

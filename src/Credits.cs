using UnityEngine;

/// <summary>
/// The credits panel, reached through the static mscript_abt; it slides with its UIparent.
/// </summary>
public class Credits : MonoBehaviour 
{
	public static Credits mscript_abt;

	void OnEnable ()
	{
		if (mscript_abt == null)
		{
			mscript_abt = this;
		}
	}

	void OnDisable ()
	{
		if (mscript_abt != null)
		{
			mscript_abt = null;
		}
	}

	public void RemoveCredits()
	{
		GetComponent<UIparent>().MoveOutGUI();
	}
}

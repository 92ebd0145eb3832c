using UnityEngine;

/// <summary>
/// Keeps the last checkpoint reached, reached through the static mscript_levelManager.
/// </summary>
public class LevelManager : MonoBehaviour 
{
	public static LevelManager mscript_levelManager;
	public Vector3 mv_savedPosi;
	public Quaternion mq_savedRot;

	void OnEnable ()
	{
		if (mscript_levelManager == null)
		{
			mscript_levelManager = this;
		}
	}

	void OnDisable ()
	{
		if (mscript_levelManager != null)
		{
			mscript_levelManager = null;
		}
	}

	public void SaveLevelPoint(Transform _point)
	{
		mv_savedPosi = _point.position;
		mq_savedRot = _point.rotation;
	}
}

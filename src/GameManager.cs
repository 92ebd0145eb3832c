using UnityEngine;

/// <summary>
/// Level state reached through the static mstatic_gameManager: the checkpoint count, the player's
/// start and the level timer, which counts down to 0.
/// </summary>
public class GameManager : MonoBehaviour 
{
	public static GameManager mstatic_gameManager;
	public float mf_CheckPoints;
	public Transform mt_player;
	public float mf_levelTime;
	public bool mb_timerOn;

	void OnEnable ()
	{
		if (mstatic_gameManager == null)
		{
			mstatic_gameManager = this;
		}
	}

	void OnDisable ()
	{
		if (mstatic_gameManager != null)
		{
			mstatic_gameManager = null;
		}
	}

	void Update () 
	{
		if(mb_timerOn)
		{
			mf_levelTime -= Time.deltaTime;
			if(mf_levelTime <= 0)
			{
				mf_levelTime = 0;
				mb_timerOn = false;
			}
		}
	}

	public void SetStartPosition(Transform _startPosi)
	{
		mt_player.position = _startPosi.position;
		mt_player.rotation = _startPosi.rotation;
	}

	public void SetTimerInLevel(float _time, Transform _startPosi)
	{
		mf_levelTime = _time;
		mb_timerOn = true;
		SetStartPosition(_startPosi);
	}
}

/*
 * On each enable, writes this level's checkpoint count into the GameManager, then passes
 * mf_setTime and mt_startPosi to SetTimerInLevel when mb_timer is set, or only mt_startPosi to
 * SetStartPosition otherwise.
 */
using UnityEngine;

public class SetLevelObjectives : MonoBehaviour 
{
	public float mf_thisLevelPoints;
	public bool mb_timer;
	public float mf_setTime;
	public Transform mt_startPosi;
	
	void OnEnable()
	{
		StartCheckPoint();
	}
	void Start () 
	{
	}
	
	void Update () 
	{
	}

	public void StartCheckPoint()
	{
		GameManager.mstatic_gameManager.mf_CheckPoints = mf_thisLevelPoints;
		if(mb_timer)
		{
			GameManager.mstatic_gameManager.SetTimerInLevel(mf_setTime, mt_startPosi);
		}
		else
		{
			GameManager.mstatic_gameManager.SetStartPosition(mt_startPosi);
		}
	}
}

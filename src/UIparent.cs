using UnityEngine;

/// <summary>
/// A menu panel that slides between its on-screen and off-screen positions.
/// </summary>
public class UIparent : MonoBehaviour 
{
	public Vector3 mv_inPosi;
	public Vector3 mv_outPosi;

	public void MoveInGUI()
	{
		MoveGUI(mv_inPosi);
	}

	public void MoveOutGUI()
	{
		MoveGUI(mv_outPosi);
	}

	void MoveGUI(Vector3 _posi)
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", _posi.x, "y", _posi.y, "z", _posi.z, "time", 0.4f, "delay", 0, "easetype", iTween.EaseType.easeOutSine));
	}
}

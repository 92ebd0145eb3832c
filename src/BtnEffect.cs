using UnityEngine;

/// <summary>
/// Makes a button pulse between BtnEffectOn and BtnEffectOff.
/// </summary>
public class BtnEffect : MonoBehaviour 
{
	private bool mb_effectOn;
	private Vector3 mv_scale;

	void Awake () 
	{
		mv_scale = transform.localScale;
	}

	void Update () 
	{
		if(mb_effectOn)
		{
			transform.localScale = mv_scale * (1 + Mathf.PingPong(Time.time, 0.1f));
		}
	}

	public void BtnEffectOn()
	{
		mb_effectOn = true;
	}

	public void BtnEffectOff()
	{
		mb_effectOn = false;
		transform.localScale = mv_scale;
	}
}

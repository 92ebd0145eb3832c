using UnityEngine;

/// <summary>
/// Moves the menu camera in: while enabled it eases toward mt_inPosi.
/// </summary>
public class InCamera : MonoBehaviour 
{
	public Transform mt_inPosi;

	void Update () 
	{
		transform.position = Vector3.Lerp(transform.position, mt_inPosi.position, Time.deltaTime);
	}
}

/*
 * Spins its object about its local up axis at 80 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RotateObj : MonoBehaviour 
{
	void Start () 
	{
	}
	
	void Update () 
	{
		transform.Rotate(Vector3.up * Time.deltaTime *80);
	}
}

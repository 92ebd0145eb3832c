/*
 * Awake puts each instance in the static _instance, so the last one to wake replaces any earlier
 * one.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour 
{
	public static SoundsManager _instance;
	public AudioClip _afterStart;

	void Awake () 
	{
		_instance = this;
	}
}

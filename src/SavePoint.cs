/*
 * When a PlayerBody-tagged collider enters, passes this transform to LevelManager.SaveLevelPoint,
 * then destroys itself so it fires once.
 */
using UnityEngine;

public class SavePoint : MonoBehaviour 
{
	void Start () 
	{
	}
	
	void OnTriggerEnter(Collider _other)
	{
		if(_other.tag == "PlayerBody")
		{
			LevelManager.mscript_levelManager.SaveLevelPoint(this.gameObject.transform);
			Destroy(this.gameObject);	
		}
	}
}

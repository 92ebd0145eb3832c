/*
 * Alternates rain on and off on a repeating countdown: each time mf_rainTime runs out,
 * RainControll toggles the first child's rain object and a tagged audio source. Update meanwhile
 * eases a tagged light toward 0.1 intensity during rain and 0.5 otherwise.
 */
using UnityEngine;

public class RainInScene : MonoBehaviour 
{
	GameObject mg_rain;
	Light ml_environmentLight;
	public float mf_rainTime;
	public float mf_saveTime;
	bool mb_rain;
	bool mb_dark;
	AudioSource maudio_rain;

	void Start () 
	{
		// The inspector value is kept so each toggle can restart the countdown from it.
		mf_saveTime = mf_rainTime;
		mb_rain = false;
		mb_dark = false;
		mg_rain = transform.GetChild(0).gameObject;
		mg_rain.SetActive(false);
		ml_environmentLight = GameObject.FindGameObjectWithTag("Light").GetComponent<Light>();
		maudio_rain = GameObject.FindGameObjectWithTag("RainSound").audio;
	}
	
	void Update () 
	{
		mf_rainTime -= Time.deltaTime;
		// mb_rain blocks a second call in the same frame; RainControll resets it along with the
		// timer.
		if(mf_rainTime <= 0 && !mb_rain)
		{
			mb_rain = true;
			RainControll();
		}
		if(!mb_dark)
		{
			ml_environmentLight.intensity = Mathf.Lerp(ml_environmentLight.intensity, 0.5f, Time.deltaTime);
		}
		else
		{
			ml_environmentLight.intensity = Mathf.Lerp(ml_environmentLight.intensity, 0.1f, Time.deltaTime);
		}
	}

	public void RainControll()
	{
		if(mg_rain.activeInHierarchy)
		{
			mg_rain.SetActive(false);
			mb_dark = false;
			maudio_rain.Stop();
		}
		else
		{
			mg_rain.SetActive(true);
			mb_dark = true;
			maudio_rain.Play();
		}

		mf_rainTime = mf_saveTime;
		mb_rain = false;
	}
}

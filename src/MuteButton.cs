/*
 * Keeps a toggle, the global audio volume and a saved "mute" preference in step: toggle on means
 * volume 0 and a stored 0, toggle off means volume 1.
 */
using UnityEngine;

public class MuteButton : MonoBehaviour 
{
	UIToggle toggle;

	void Start () 
	{
		toggle = GetComponent<UIToggle>();
		
		if(PlayerPrefs.HasKey("mute"))
		{
			toggle.value = PlayerPrefs.GetInt("mute") == 0;
			onChange();
		}
		else
		{
			toggle.value = AudioListener.volume == 0;
		}
		EventDelegate.Add(toggle.onChange, onChange);
	}
	
	void onChange()
	{
		int v = toggle.value ? 0 : 1;
		AudioListener.volume = v;
		PlayerPrefs.SetInt("mute", v);
	}

	void Update () 
	{
		
	}
}

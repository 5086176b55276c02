/*
 * Rebinds one action. changeKey arms a scan, and the next physics step saves the name of a held
 * key to PlayerPrefs under the pref name given.
 */
using UnityEngine;
using System;

public class changeKeybinding : MonoBehaviour {

	public 	string 		keybind;
	/// <summary>
	/// This flag is static, so every instance of this component shares it. The keybind field
	/// belongs to each instance.
	/// </summary>
	public 	static 	bool change;
	public  AudioClip   selectSound;

	void Awake(){
		selectSound 			= 	Resources.Load("Audio/select") as AudioClip;
	}

	void FixedUpdate(){
		if (change)
		{
			foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
			{
				// Mouse buttons are skipped by name. The loop does not stop after a match, so when
				// several keys are held, each one is saved in turn and the last in enum order is
				// kept.
				if (Input.GetKey(key) && !key.ToString().Contains("Mouse"))
				{
					soundManager.instance.playSoundAllowInterrupt(selectSound);
					PlayerPrefs.SetString(keybind,key.ToString());
			      	PlayerPrefs.Save();
			      	change = false;
			    }
			}
		}

	}

	public void changeKey(string x){
		change = true;
		keybind = x;
		soundManager.instance.playSoundAllowInterrupt(selectSound);
	}
}

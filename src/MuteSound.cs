/*
 * Keeps the global listener volume and a toggle button's texture in step with a stored integer
 * sound preference. Awake applies it when the object loads, and OnSoundButtonclick flips the value
 * between 0 and 1 and applies it again.
 */
using UnityEngine;

public class MuteSound : MonoBehaviour 
{
	public Texture2D 	_soundOnTexture;
	public Texture2D	_soundOffTexture;
	public GUITexture 	_soundButton;

	void Awake()
	{
		SetSoundButton ();
	}

	void SetSoundButton()
	{
		// A stored 0, which is also what GetInt returns when the key is unset, means full volume;
		// any other value mutes.
		if (PlayerPrefs.GetInt (GlobalVariables.sSound) == 0) {
			AudioListener.volume = 1;
		}else{
			AudioListener.volume = 0;
		}
		
		// if the sound button is not assigned then return
		if (_soundButton == null)
			return;

		if(PlayerPrefs.GetInt(GlobalVariables.sSound) == 0){
			_soundButton.texture = _soundOffTexture;
		}else{
			_soundButton.texture = _soundOnTexture;
		}
	}

	public void	OnSoundButtonclick()
	{
		int val = PlayerPrefs.GetInt (GlobalVariables.sSound);

		if (val == 0) {
			val = 1; 
		}else{
			val = 0;
		}

		PlayerPrefs.SetInt (GlobalVariables.sSound,val);

		SetSoundButton ();
	}
}

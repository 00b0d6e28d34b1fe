/*
 * Plays sound effects through one AudioSource on the same object. The static Instance lets other
 * scripts reach it, and each method plays its clip with PlayOneShot, so clips can overlap.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

	public static 				SoundsManager 		Instance;
	public  AudioClip 			_buttonClip;
	public  AudioClip 			_shutterClose;
	public  AudioClip 			_shutterOpen;
	public  AudioClip 			_JointSound;
	public  AudioClip 			_GearSound;
	public  AudioClip 			_CarEngine;
	public  AudioClip 			_TractorEngine;
	public  AudioClip 			_UnloadingTrailor;
	public	AudioSource 		_source;

	void Awake()
	{
		// Instance stays null until an Awake runs, and the last SoundsManager to wake replaces any
		// earlier one.
		Instance = this;	
		// This replaces any AudioSource set in the Inspector, so the object needs its own
		// AudioSource.
		_source = GetComponent<AudioSource>();
	}
	
	public void OnButtonClickPlaySound()
	{
		_source.PlayOneShot(_buttonClip);
	}

	public void OnShutterCloseSound()
	{
		_source.PlayOneShot (_shutterClose);
	}

	public void OnShutterOpenSound()
	{
		_source.PlayOneShot (_shutterOpen);
	}

	public void OnJointSound()
	{
		_source.PlayOneShot (_JointSound);
	}

	public void OnGearSound()
	{
		_source.PlayOneShot (_GearSound);
	}

	public void PlayCarEngineStart()
	{
		_source.PlayOneShot (_CarEngine);
	}

	public void PlayTractorEngineStart()
	{
		_source.PlayOneShot (_TractorEngine);
	}

	public void PlayTractorUnloading()
	{
		_source.PlayOneShot (_UnloadingTrailor);
	}
}

using UnityEngine;

/// <summary>
/// The loading scene's script: loads the scene that the game asked for in sSceneToBeLoaded.
/// </summary>
public class LoadingSceneHandler : MonoBehaviour
{
	void Start ()
	{
		Application.LoadLevel (GlobalVariables.sSceneToBeLoaded);
	}
}

using UnityEngine;

/// <summary>
/// A script that shows text in the chosen language.
/// </summary>
public abstract class Observer : MonoBehaviour
{
	public abstract void OnLanguageChanged(string value);
}

/*
 * Attaching this Unity component adds no behaviour, because Start and Update are empty.
 */
using UnityEngine;

public class LevelcompleteAds : MonoBehaviour
{

	void Start ()
	{
	}

	void Update ()
	{
		
	}
}

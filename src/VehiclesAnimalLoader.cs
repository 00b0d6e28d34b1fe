using UnityEngine;

/// <summary>
/// What a truck carries: cows, hens or wood bunches, and how many.
/// </summary>
public class VehiclesAnimalLoader : MonoBehaviour
{
	public eLOADER mLoadedObj;
	public int mi_LoadedObjectCount;
	public GameObject[] WoodBunchArray;
}

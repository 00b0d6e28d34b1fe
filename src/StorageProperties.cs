/*
 * Abstract base component holding storage availability, total and filled capacity, and the stored
 * percentage.
 */
using UnityEngine;

public abstract class StorageProperties : MonoBehaviour {

    [Space(30)]
    public bool b_IsStorageAvaliable;
    public float mf_TotalStorageCapacity;
    public float mf_FilledStorageCapacity;
    public float mp_PercentageStored;
}

/*
 * Component with private wheel fields and an empty FixedUpdate.
 */
using UnityEngine;

public class TireRotationForTrailor : MonoBehaviour {

    private GameObject[] _WheelsArray;
    private bool isAttachedWithCurrentObj;
    private GameObject _Wheel;

	void FixedUpdate () {

    }
}

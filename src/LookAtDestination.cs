/*
 * Turns this object each frame along the line from a chosen destination to itself, showing its
 * renderer only while enabled and at least 5 units from that destination.
 */
using UnityEngine;

public class LookAtDestination : MonoBehaviour {

	GameObject mg_ParkingBase;
	public GameObject [] _destinations;
	Transform _mTransform;

	bool isEnabledVal;

	void Start()
	{
		_mTransform=transform;





	}



	public void SetDestination(int destination)
	{
		// An index past the end keeps the previous destination.
		if (destination<_destinations.Length) {
			mg_ParkingBase = _destinations [destination];
		
		}

		Debug.Log("Destination  --- " + destination);

		// On level 1, index 0 is redirected to the third entry.
		if (destination == 0 && GlobalVariables.iCurrentLevel==1) {
			mg_ParkingBase=_destinations[2];
		}

	}

	public void EnableAndDisable(bool isEnabled)
	{
		transform.GetComponent<Renderer> ().enabled = isEnabled;
		isEnabledVal = isEnabled;
	}

	// Update is called once per frame
	void Update () {

		if (mg_ParkingBase && isEnabledVal) {
			
			Vector3 _direction = _mTransform.position - mg_ParkingBase.transform.position;

			Quaternion _rotation = Quaternion.LookRotation (_direction);


			_mTransform.rotation = _rotation;

			// Once the destination is nearer than 5 units, the renderer is hidden every frame.
			if (Vector3.Distance (mg_ParkingBase.transform.position, transform.position) < 5) {

				_mTransform.GetComponent<Renderer> ().enabled = false;
			} else {

				_mTransform.GetComponent<Renderer> ().enabled = true;
			}

		}

	}










}

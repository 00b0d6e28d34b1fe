using UnityEngine;

/// <summary>
/// Spins the sprayer's rod while the tool works.
/// </summary>
public class RotationScript : MonoBehaviour
{
	public bool isStartRotation;
	public float mf_RotationSpeed = 360f;

	void Update()
	{
		if (isStartRotation)
		{
			Vector3 _angles = transform.localEulerAngles;
			transform.localEulerAngles = new Vector3(_angles.x, _angles.y + mf_RotationSpeed * Time.deltaTime, _angles.z);
		}
	}
}

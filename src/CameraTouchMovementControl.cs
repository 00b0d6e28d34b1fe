using UnityEngine;

/// <summary>
/// Camera holder: a far offset while a tool is attached, so vehicle and tool are both in view.
/// </summary>
public class CameraTouchMovementControl : MonoBehaviour
{
	public static CameraTouchMovementControl Instance;
	public Vector3 v_NearOffset;
	public Vector3 v_FarOffset;

	void Awake()
	{
		Instance = this;
	}

	public void OnChangeCameraPosition(bool toolAttached)
	{
		transform.localPosition = toolAttached ? v_FarOffset : v_NearOffset;
	}
}

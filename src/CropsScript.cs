using UnityEngine;

/// <summary>
/// A crop on the field; a harvester cuts it down bit by bit until it is gone.
/// </summary>
public class CropsScript : MonoBehaviour
{
	public void OnTriggerWithTools(float amount)
	{
		Vector3 _scale = transform.localScale;
		_scale.y -= amount;
		if (_scale.y <= 0f)
		{
			_scale.y = 0f;
			gameObject.SetActive(false);
		}
		transform.localScale = _scale;
	}
}

using UnityEngine;

/// <summary>
/// Pop-up page whose parts pop in one after another and shrink away on close.
/// </summary>
public class ButtonAnims : MonoBehaviour
{
	public GameObject[] anims;
	private Vector3[] _Scales;

	void Awake()
	{
		_Scales = new Vector3[anims.Length];
		for (int i = 0; i < anims.Length; i++)
		{
			_Scales[i] = anims[i].transform.localScale;
		}
	}

	public void CallAllAnims()
	{
		float iDelay = 0;
		for (int i = 0; i < anims.Length; i++)
		{
			// Starts from zero each time, so a page closed by ReverseAll opens again.
			anims[i].transform.localScale = Vector3.zero;
			iTween.ScaleTo(anims[i], iTween.Hash("scale", _Scales[i], "time", 0.5, "delay", iDelay, "easeType", iTween.EaseType.easeOutBack));
			iDelay += 0.15f;
		}
	}

	public void ReverseAll()
	{
		for (int i = 0; i < anims.Length; i++)
		{
			iTween.ScaleTo(anims[i], iTween.Hash("scale", Vector3.zero, "time", 0.25, "easeType", iTween.EaseType.linear));
		}
	}
}

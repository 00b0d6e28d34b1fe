using UnityEngine;

public class SpriteAnimationController : MonoBehaviour {

	/// <summary>
	/// Holds the scale at Start, which the bounce returns to.
	/// </summary>
	private Vector3 _ObjSclae ;
	private Vector3 _newScale;

	// Use this for initialization
	void Start () 
	{
		_ObjSclae  = this.transform.localScale;
		// Half the starting scale, for example (2,2,2) becomes (1,1,1).
		_newScale = _ObjSclae - _ObjSclae/2;
		StartSpriteTouchAniamtion ();
	}

	public void StartSpriteTouchAniamtion()
	{
		// Both tweens use local scale and last 0.25 seconds; the growth waits for the shrink to end.
		iTween.ScaleTo(gameObject,iTween.Hash("scale",_newScale,"time",0.25f,"delay",0f,"islocal",true,"easetype",iTween.EaseType.linear));

		iTween.ScaleTo(gameObject,iTween.Hash("scale",_ObjSclae,"time",0.25f,"delay",0.25f,"islocal",true,"easetype",iTween.EaseType.easeInBounce,"oncomplete","OnAniamtionComplete","oncompletetarget",gameObject));
	}

	public void OnAniamtionComplete()
	{
		Debug.Log ("On Aniamtiuon Complete");
		if(GlobalVariables.mGameScene == eCURRENTSCENE.CARSHOPSCENE)
		{

		} 
		else if(GlobalVariables.mGameScene == eCURRENTSCENE.MAINSCENE)
		{
			return;
		} 
		else if(GlobalVariables.mGameScene == eCURRENTSCENE.PLAYSCENE)
		{

		}
	}
}

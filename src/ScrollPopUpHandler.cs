/*
 * Drags an object vertically with the mouse each frame. While the left button is held, pointer
 * movement becomes an offset. After release, the offset decays, so the object coasts, and it eases
 * back once it passes UpperLimit or LowerLimit.
 */
using UnityEngine;

public class ScrollPopUpHandler : MonoBehaviour {


	public static ScrollPopUpHandler Instance;
	[SerializeField] private GameObject dragObj;
	public float UpperLimit;
	public float LowerLimit;
	[Range(0.0f,0.05f)] public float fScrollSpeed;

	private float ydiff;
	private float initx;
	private float offset;
	private float Maxlimit;
	private float Minlimit;

	public bool onpress;
	public bool isMoving;
	
	void OnEnable(){
		Instance = this;
	}

	public void init(){
	}


	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown(0))
		{
			initx=Input.mousePosition.y;
			onpress = true;
		}
		if (Input.GetMouseButtonUp(0))
		{
			onpress = false;
		}
		if(onpress){

			// The movement is measured from the previous frame rather than from the press, because
			// initx is reset after each read.
			ydiff = Input.mousePosition.y-initx;
			initx=Input.mousePosition.y;
			offset = ydiff*0.001f;


			if(ydiff<0.1f && ydiff>-0.1f){
				isMoving = false;
			}
			else{
				isMoving = true;
			}
		}
		else{

			// Shrinks the offset by 10% per frame, so 0.01 becomes 0.009 and then 0.0081.
			offset = offset*0.9f;
		
		}
		dragObj.transform.position = new Vector3(dragObj.transform.position.x,offset*2+ dragObj.transform.position.y,dragObj.transform.position.z);

		if(dragObj.transform.position.y>=UpperLimit){
			dragObj.transform.position = Vector3.Lerp(dragObj.transform.position, new Vector3(dragObj.transform.position.x,UpperLimit,dragObj.transform.position.z), 10*Time.deltaTime);
		}
		
		if(dragObj.transform.position.y<=LowerLimit){
			dragObj.transform.position = Vector3.Lerp(dragObj.transform.position, new Vector3(dragObj.transform.position.x,LowerLimit,dragObj.transform.position.z), 10*Time.deltaTime);
		}
	}
}

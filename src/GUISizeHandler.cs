/*
 * On Awake, rescales an attached GUITexture's pixel inset from a 1280x800 reference screen to the
 * current screen.
 */
using UnityEngine;

public class GUISizeHandler : MonoBehaviour {

	private GUITexture _guiTexture;
	private float screenWidth = 1280f;
	private float screenHeight = 800f;

	void Awake(){

		_guiTexture = GetComponent<GUITexture>();
		if(_guiTexture!=null){
			resizeTexture();
		}

	}

	void resizeTexture(){

		// Keeps the inset position; for example, a 640-wide texture on a 1920-wide screen gets
		// width 960.
		_guiTexture.pixelInset = new Rect(_guiTexture.pixelInset.x,_guiTexture.pixelInset.y,_guiTexture.texture.width/screenWidth*Screen.width,_guiTexture.texture.height/screenHeight*Screen.height);

	}
}

using UnityEngine;

[ExecuteInEditMode]
public class AdsScript : MonoBehaviour {

	public Rect AdsRect;
	public Texture AdsImage;
	
	private float widthFactor;
	private float heightFactor;

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// The factors are recomputed on every GUI pass, so the rect follows resolution changes without
	/// a restart.
	/// </summary>
	void OnGUI () {
		// Resize the popup to suit the current resolution
		Rect adsRectNow = ResolutionHelper(AdsRect);

		// Draw the popup's texture
		GUI.DrawTexture(adsRectNow, AdsImage);
	}

	// Definition of ResolutionHelper
	// -----------------
	// Resizes a Rect based on the screen resolution:
	// It assumes that the screen is designed to a size of 480 x 320
	// and returns a Rect positioned and sized proportionally to those dimensions, at the current resolution.
	Rect ResolutionHelper(Rect rect) {
		
		// Rects are authored against a 480 x 320 layout; at 960 x 640 both factors are 2, so
		// (10,10,100,50) becomes (20,20,200,100).
		widthFactor = Screen.width / 480f;
		heightFactor = Screen.height / 320f;
		return new Rect(rect.x * (widthFactor), rect.y * (heightFactor), rect.width * (widthFactor), rect.height * (heightFactor));
	}
}

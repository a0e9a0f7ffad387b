/*
 * Drives a draggable slider handle, a GUITexture whose x is kept between the x of a left and a
 * right end texture. Start restores the handle to the x saved in GameManager and derives a 0..1
 * value from it. Update drags the handle with the pointer after a press that hits it, and writes
 * the position and value back to GameManager on release. The static instance points at the last
 * one to wake.
 */
using UnityEngine;

public class HorozontalSlider : MonoBehaviour {
	bool toucActive;
	public GUITexture rightTexture,leftTexture;
	Vector3 pos;
	public static HorozontalSlider instance;
	public float slidervalue;
	float slideLenth,currentSlideLenth;
	public float xcmpTransformPos;
	void Awake()
	{
			instance=this;
	}
	/// <summary>
	/// The stored position moves the handle from its scene position, to either side.
	/// </summary>
	void Start () {
		pos = transform.position;
		if(pos.x != GameManager.instance._sliderSpeedvalue)
		    {
			    pos.x = GameManager.instance._sliderSpeedvalue;
			    transform.position = pos;
			    transform.GetComponent<MenuItemExitAnim>()._EndPos=pos;
		    }
		xcmpTransformPos = transform.position.x;

		slideLenth=(rightTexture.transform.position-leftTexture.transform.position).magnitude;
		currentSlideLenth=(transform.position-leftTexture.transform.position).magnitude;
		// The value is the ratio of 3D distances from the left end. With ends at x 0.2 and 0.8 on
		// one line and the handle at 0.5, it is 0.3 / 0.6 = 0.5.
		slidervalue= currentSlideLenth/slideLenth;
		print(" slider value :"+slidervalue+ "gamemanger slidervallue "+GameManager.instance.mfSliderPos);
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			if(GetComponent<GUITexture>().HitTest(Input.mousePosition,Camera.main))
			{
				toucActive = true;
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			// This runs on every release, whether or not a drag happened, so GameManager always
			// receives the current position and value.
			GameManager.instance._sliderSpeedvalue=transform.position.x;
			toucActive = false;
			GameManager.instance.SliderValue=slidervalue;
			GameManager.instance.mfSliderPos=xcmpTransformPos;
			print(" mslider "+GameManager.instance.mfSliderPos+"---- "+GameManager.instance.SliderValue);
		}

		if(toucActive==true && Input.GetMouseButton(0))
		{
			if(pos.x>=leftTexture.transform.position.x)
			{
				if(pos.x <=rightTexture.transform.position.x)
				{
					// Pointer x divided by screen width gives a 0..1 viewport x, the same space in
					// which the end textures' positions are compared.
					pos.x = Input.mousePosition.x/Screen.width;

					if(pos.x >= rightTexture.transform.position.x)
					{
						pos.x=rightTexture.transform.position.x;
					}
					if(pos.x <= leftTexture.transform.position.x)
					{
						pos.x=leftTexture.transform.position.x;
					}
					transform.position = pos;
					xcmpTransformPos=transform.position.x;
					transform.GetComponent<MenuItemExitAnim>()._EndPos=pos;
					currentSlideLenth=(transform.position-leftTexture.transform.position).magnitude;
					slidervalue= currentSlideLenth/slideLenth;
				}
			}
		}
	}
}

/*
 * Draws a trail along the pointer: on press it jumps 10 units along the camera ray and turns the
 * trail on, follows while the button is held, then on release stops updating and destroys itself a
 * second later.
 */
using UnityEngine;

public class TrailTest : MonoBehaviour 
{
	Ray ray;
	Transform myTransform;
	Transform mainCamera;
	TrailRenderer trail;
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		mainCamera = Camera.main.transform;
		trail = GetComponent<TrailRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			ray = mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			myTransform.position = ray.GetPoint(10);
			trail.enabled = true;
		}
		if(Input.GetMouseButton(0))
		{
			ray = mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			myTransform.position = ray.GetPoint(10);
		}
		if(Input.GetMouseButtonUp(0))
		{
			enabled = false;
			Destroy(gameObject,1);
		}
	}
}

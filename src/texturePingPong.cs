/*
 * Pulses this object's GUITexture alpha between minAlpha and maxAlpha, moving at most changeSpeed
 * per frame and reversing at each end. It starts by heading toward maxAlpha.
 */
using UnityEngine;

public class texturePingPong : MonoBehaviour {
	
	public float changeSpeed;
	public float minAlpha;
	public float maxAlpha;
	
	private float targetAlpha;
	
	void Start () {
		targetAlpha = maxAlpha;
	}
	
	void Update () {
		
		// Approximately allows for float error, so the flip happens once MoveTowards lands on an
		// endpoint.
		if (Mathf.Approximately(GetComponent<GUITexture>().color.a, minAlpha))
		{
			targetAlpha = maxAlpha;
		}
		else if (Mathf.Approximately(GetComponent<GUITexture>().color.a, maxAlpha))
		{
			targetAlpha = minAlpha;
		}
		
		GetComponent<GUITexture>().color = new Color(
		     													GetComponent<GUITexture>().color.r, 
		     													GetComponent<GUITexture>().color.g, 
		     													GetComponent<GUITexture>().color.b, 
		     													Mathf.MoveTowards(GetComponent<GUITexture>().color.a, targetAlpha, changeSpeed)
															);
	}
}

using UnityEngine;

/// <summary>
/// An item of a screen: a GameObject with a GUITexture (or a GUIText) under the screen's
/// GUIItemsManager, which receives the taps on it. Managers tell items apart by GameObject name.
/// </summary>
public class GUIItem : MonoBehaviour {

	/// <summary>
	/// True when the screen point pos falls on the item's GUITexture, or on its GUIText when it
	/// has no texture.
	/// </summary>
	public bool HitTest(Vector3 pos)
	{
		GUITexture tex = GetComponent<GUITexture>();
		if (tex != null)
		{
			return tex.enabled && tex.HitTest(pos);
		}
		GUIText text = GetComponent<GUIText>();
		return text != null && text.enabled && text.HitTest(pos);
	}
}

using UnityEngine;

/// <summary>
/// A button item. Its GUITexture shows the normal texture when idle, the selected one while pressed
/// (or while it is the active tab of its screen) and the hover one under the pointer. A state
/// without a texture leaves the GUITexture as it is.
/// </summary>
public class GUIItemButton : GUIItem {

	public Texture2D _texNormalState;
	public Texture2D _texSelectedState;
	public Texture2D _texHoverState;

	internal bool mbTabActive;
	int miLook;

	/// <summary>
	/// look: 0 normal, 1 selected, 2 hover. The texture changes only when the look does.
	/// </summary>
	internal void setLook(int look)
	{
		if (mbTabActive)
		{
			look = 1;
		}
		if (look == miLook)
		{
			return;
		}
		miLook = look;
		Texture2D tex = look == 1 ? _texSelectedState : (look == 2 ? _texHoverState : _texNormalState);
		GUITexture guiTex = GetComponent<GUITexture>();
		if (tex != null && guiTex != null)
		{
			guiTex.texture = tex;
		}
	}
}

/// <summary>
/// An item that shows an image: its GameObject's GUITexture.
/// </summary>
public class GUIItemImage : GUIItem {
}

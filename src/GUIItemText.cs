/// <summary>
/// An item that shows a text: its GameObject's GUIText.
/// </summary>
public class GUIItemText : GUIItem {
}

/// <summary>
/// The move an item makes as its screen enters.
/// </summary>
public class MenuItemEntryAnim : MenuItemAnim {
}

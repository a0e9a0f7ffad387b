/// <summary>
/// The move an item makes as its screen exits.
/// </summary>
public class MenuItemExitAnim : MenuItemAnim {
}

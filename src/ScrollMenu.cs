/// <summary>
/// Picks one of two scroll menus: COLLECTION is 0 and ITEM is 1.
/// </summary>
public enum ScrollMenu
{
	COLLECTION,
	ITEM,
}

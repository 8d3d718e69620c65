/// <summary>
/// Scroll list of ShopItem items.
/// </summary>
public sealed class ScrollContent_ShopItem : ScrollContent<ShopItem> { }

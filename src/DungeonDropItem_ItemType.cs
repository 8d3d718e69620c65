using UnityEngine;
using UnityEngine.UI;

public partial class DungeonDropItem_ItemType : MonoBehaviour {
    /// <summary>
    /// Icon slot and name label for a single item drop.
    /// </summary>
    public ItemSlotUI itemSlot;
    public LocalizeString nameText;
}

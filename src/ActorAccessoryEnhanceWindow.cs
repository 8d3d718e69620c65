using UnityEngine;

public partial class ActorAccessoryEnhanceWindow : MonoBehaviour, IActorInfoGroupWindow
{
    public ActorAccessoryEnhanceWindow_Enhhance growupInfo;
    public ActorAccessoryEnhanceWindow_SelectList selectList;

    EquipUnEquipType _equipUnEquipType;

    /// <summary>
    /// Must be paired with the delete method or the static event keeps this window alive after it
    /// is destroyed.
    /// </summary>
    void OnActionEventAddd()
    {
        AccessoryDataMgr.eventEnhanceEndIngredient += OnChangePromotionSuccess;
    }
    void OnActionEventDelete()
    {
        AccessoryDataMgr.eventEnhanceEndIngredient -= OnChangePromotionSuccess;
    }
}

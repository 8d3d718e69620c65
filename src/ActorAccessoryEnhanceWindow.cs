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

    /// <summary>
    /// Shown before the panels set up, as the other hero info panels do; the events are added here
    /// and removed again in CloseWindow. Its hero info mode goes out as the panel opens and closes
    /// (the owned accessory pop-up closes as it opens).
    /// </summary>
    public void OpenWindow()
    {
        gameObject.SetActive(true);
        OnActionEventAddd();

        if (null != growupInfo)
        {
            growupInfo.Init();
        }
        if (null != selectList)
        {
            selectList.Init();
        }

        ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.AccessoryEnchant, true);
    }

    public void CloseWindow()
    {
        if (false == gameObject.activeSelf)
        {
            return;
        }

        OnActionEventDelete();

        if (null != selectList)
        {
            selectList.Release();
        }
        gameObject.SetActive(false);
        ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.AccessoryEnchant, false);
    }

    /// <summary>
    /// The enhance ended: the list shows the materials as they are now (the enhance panel redraws
    /// itself on the same event; its Init would hook its events twice).
    /// </summary>
    void OnChangePromotionSuccess()
    {
        if (null != selectList)
        {
            selectList.Release();
            selectList.Init();
        }
    }
}

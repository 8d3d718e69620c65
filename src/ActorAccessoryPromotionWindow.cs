using UnityEngine;

public partial class ActorAccessoryPromotionWindow : MonoBehaviour, IActorInfoGroupWindow
{
    public ActorAccessoryPromotionWindow_Promotion growupInfo;
    public ActorAccessoryPromotionWindow_SelectList selectList;
    void OnActionEventAddd()
    {
        // Promotion success is driven by the promotion animation state exiting, not by the data
        // result, so the animation must reach its exit.
        AccPromotionBehaviour.eventPromoteAccessoryExit += OnChangePromotionSuccess;
    }
    void OnActionEventDelete()
    {
        AccPromotionBehaviour.eventPromoteAccessoryExit -= OnChangePromotionSuccess;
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

        ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.AccessoryPromote, true);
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
        ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.AccessoryPromote, false);
    }

    /// <summary>
    /// The promotion's animation ended: both panels show the promoted accessory.
    /// </summary>
    void OnChangePromotionSuccess(bool _is_success)
    {
        if (null != growupInfo)
        {
            growupInfo.Init();
        }
        if (null != selectList)
        {
            selectList.Init();
        }
    }
}

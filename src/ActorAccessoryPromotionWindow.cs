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
}

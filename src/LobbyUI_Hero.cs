/*
 * Shows owned heroes against the account's hero slot count as "curr/max". It refreshes on enable,
 * when a hero is added or removed, and when the maximum slot count changes.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_Hero : MonoBehaviour
{
    public Text txtHasActorCount;

    bool _slotExtend;

    void OnEnable()
    {
        // service : value update event 
        ActorDataMgr.eventAddedActorData += OnAddorRemoveActorData;
        // Adding and removing share one handler, because both just recount.
        ActorDataMgr.eventRemovedActorData += OnAddorRemoveActorData;

        AccountMgr.eventChangedMaxActorSlotCount += OnChangedMaxActor;


        UpdateItemSlot();
    }

    void OnDisable()
    {
        ActorDataMgr.eventAddedActorData -= OnAddorRemoveActorData;
        ActorDataMgr.eventRemovedActorData -= OnAddorRemoveActorData;

        AccountMgr.eventChangedMaxActorSlotCount -= OnChangedMaxActor;

        // The count is recomputed once more after the handlers are removed.
        UpdateItemSlot();       
    }


    void OnChangedMaxActor(int max_slot_count)
    {
        UpdateItemSlot();
    }

    void SetHasActorCount(int curr, int max)
    {
        if (null != txtHasActorCount)
        {
            txtHasActorCount.text = curr + "/" + max;
        }
    }

    void OnAddorRemoveActorData(ActorData _actor_data)
    {
        UpdateItemSlot();
    }

    /// <summary>
    /// Owned heroes against the account's hero slots; the slot extend mark shows when they are full.
    /// </summary>
    void UpdateItemSlot()
    {
        int curr = ActorDataMgr.Instance.actorCount;
        int max = AccountMgr.Instance.maxActorSlotCount;
        // The flag is true when the count has reached or passed the maximum. For example, 30
        // heroes with 30 slots gives true.
        _slotExtend = max <= curr;
        SetHasActorCount(curr, max);
    }
}

/*
 * Shows one dungeon drop entry by picking one of five child views from the drop's reward type.
 * Actor, rune, item and accessory drops each have their own view, and every other reward type goes
 * to the generic reward view. Init first fills the chosen view, then SetActive hides all five
 * views and shows that one. Null view references are skipped throughout.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonDropItem : MonoBehaviour {
    public DungeonDropItem_ActorType actorType;
    public DungeonDropItem_RuneType runeType;
    public DungeonDropItem_ItemType itemType;
    public DungeonDropItem_RewardType rewardType;
    public DungeonDropItem_AccessoryType accessoryType;

    /// <summary>
    /// Filling before showing means the rune and accessory views already hold the drop info when
    /// SetActive turns them on, which matters because their OnEnable runs Init again with the
    /// stored value.
    /// </summary>
    public void Init(DungeonDropInfo _drop_info) {
        // The stored int is read as GDE_RewardType; any value not named in the four cases, such as
        // Gold, falls to the default branch.
        GDE_RewardType dropType = (GDE_RewardType)_drop_info.rewardType;
        switch (dropType) {
        case GDE_RewardType.Actor:
            if (null != actorType) {
                actorType.Init(_drop_info);
            }
            break;

        case GDE_RewardType.Rune:
            if (null != runeType) {
                runeType.Init(_drop_info);
            }
            break;

        case GDE_RewardType.Item:
            if (null != itemType) {
                itemType.Init(_drop_info);
            }
            break;

        case GDE_RewardType.Accessory:
            if (null != accessoryType) {
                accessoryType.Init(_drop_info);
            }
            break;

        default:
            if (null != rewardType) {
                rewardType.Init(_drop_info);
            }
            break;
        }

        SetActive(dropType);
    }

    private void SetActive(GDE_RewardType _drop_type) {
        // Hiding every view first leaves at most one shown, even when Init runs again with a drop
        // of another type.
        CloseDropType();

        switch (_drop_type) {
        case GDE_RewardType.Actor:
            if (null != actorType) {
                UIMgr.SetActive(actorType.gameObject, true);
            }
            break;

        case GDE_RewardType.Rune:
            if (null != runeType) {
                UIMgr.SetActive(runeType.gameObject, true);
            }
            break;

        case GDE_RewardType.Item:
            if (null != itemType) {
                UIMgr.SetActive(itemType.gameObject, true);
            }
            break;

        case GDE_RewardType.Accessory:
            if (null != accessoryType) {
                UIMgr.SetActive(accessoryType.gameObject, true);
            }
            break;

        default:
            if (null != rewardType) {
                UIMgr.SetActive(rewardType.gameObject, true);
            }
            break;
        }
    }

    private void CloseDropType() {
        if (null != actorType) {
            UIMgr.SetActive(actorType.gameObject, false);
        }
        if (null != runeType) {
            UIMgr.SetActive(runeType.gameObject, false);
        }
        if (null != itemType) {
            UIMgr.SetActive(itemType.gameObject, false);
        }
        if (null != rewardType) {
            UIMgr.SetActive(rewardType.gameObject, false);
        }
        if (null != accessoryType) {
            UIMgr.SetActive(accessoryType.gameObject, false);
        }
    }
}

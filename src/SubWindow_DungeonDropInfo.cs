/*
 * Builds the list of possible drops for a dungeon and shows it in a scroll view. Callers add
 * entries through the static DropData, whose methods append to the static dropInfoList under their
 * own duplicate rules, and then open the window. Opening sizes the scroll content to the list, and
 * each visible slot is filled from its index. Closing empties the list for the next use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SubWindow_DungeonDropInfo : SubWindow {
    public ScrollContent_DungeonDropItem scrollContent;

    public partial struct DropData {
        /// <summary>
        /// IDs of 0 or below are ignored. A fixed actor is skipped when any entry already has its
        /// actor ID. A random actor is skipped when a random entry of the same grade is already
        /// listed, so two random actors of one grade give one row.
        /// </summary>
        public void SetDropActorDataInfo(int _actor_id, bool _is_random = false) {
            if (_actor_id <= 0) {
                return;
            }

            if (_is_random) {
                bool isSame = IsSameActorGrade(_actor_id);
                if (!isSame) {
                    AddDropActorDataInfo(_actor_id, _is_random);
                }
            } else {
                // A null or empty list gives -1, which counts as not found.
                int idx = dropInfoList != null && 0 < dropInfoList.Count ? dropInfoList.FindIndex(delegate (DungeonDropInfo _dropInfo) {
                    return _dropInfo.actorID == _actor_id;
                }) : -1;

                if (idx < 0) {
                    AddDropActorDataInfo(_actor_id, _is_random);
                }
            }
        }

        /// <summary>
        /// A random actor of the same grade is already listed.
        /// </summary>
        private bool IsSameActorGrade(int _actor_id) {
            // An actor without a sheet row, or a null list, counts as not listed, so the actor is
            // added; listed entries whose actor has no sheet row never match.
            GDS_ClientDefine.GDS_Actor script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_actor_id);
            if (null == script || null == dropInfoList) {
                return false;
            }

            return 0 <= dropInfoList.FindIndex(delegate (DungeonDropInfo _dropInfo) {
                GDS_ClientDefine.GDS_Actor other = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_dropInfo.actorID);
                return _dropInfo.isRandom && null != other && other.Grade == script.Grade;
            });
        }

        private void AddDropActorDataInfo(int _actor_id, bool _is_random) {
            DungeonDropInfo addInfo = new DungeonDropInfo() {
                rewardType = (int)GDE_RewardType.Actor,
                iconPath = string.Empty,
                skillID1 = 0,
                skillID2 = 0,
                skillID3 = 0,
                runeSetID = 0,
                actorID = _actor_id,
                itemID = 0,
                count = 0,
                isRandom = _is_random,
                minGrade = 0,
                maxGrade = 0,
                accessorySetID = 0,
            };

            AddDropDataInfo(addInfo);
        }

        /// <summary>
        /// Items are kept once per item ID; IDs of 0 or below are ignored.
        /// </summary>
        public void SetDropItemDataInfo(int _item_id) {
            if (_item_id <= 0) {
                return;
            }

            int idx = dropInfoList != null && 0 < dropInfoList.Count ? dropInfoList.FindIndex(delegate (DungeonDropInfo _dropInfo) {
                return _dropInfo.itemID == _item_id;
            }) : -1;

            if (idx < 0) {
                DungeonDropInfo addInfo = new DungeonDropInfo() {
                    rewardType = (int)GDE_RewardType.Item,
                    iconPath = string.Empty,
                    skillID1 = 0,
                    skillID2 = 0,
                    skillID3 = 0,
                    runeSetID = 0,
                    actorID = 0,
                    itemID = _item_id,
                    count = 0,
                    isRandom = false,
                    minGrade = 0,
                    maxGrade = 0,
                    accessorySetID = 0,
                };

                AddDropDataInfo(addInfo);
            }
        }

        /// <summary>
        /// A reward is skipped for type -1 or a count of 0 or less. It counts as a duplicate only
        /// when both type and count match: gold 100 and gold 200 give two rows, while a second gold
        /// 100 adds nothing.
        /// </summary>
        public void SetDropRewardDataInfo(int _reward_type, int _count) {
            if (_reward_type == -1) {
                return;
            }

            if (_count <= 0) {
                return;
            }

            int idx = dropInfoList != null && 0 < dropInfoList.Count ? dropInfoList.FindIndex(delegate (DungeonDropInfo _dropInfo) {
                return _dropInfo.rewardType == _reward_type && _dropInfo.count == _count;
            }) : -1;

            if (idx < 0) {
                DungeonDropInfo addInfo = new DungeonDropInfo() {
                    iconPath = string.Empty,
                    skillID1 = 0,
                    skillID2 = 0,
                    skillID3 = 0,
                    runeSetID = 0,
                    actorID = 0,
                    itemID = 0,
                    rewardType = _reward_type,
                    count = _count,
                    isRandom = false,
                    minGrade = 0,
                    maxGrade = 0,
                    accessorySetID = 0,
                };
                AddDropDataInfo(addInfo);
            }
        }

        /// <summary>
        /// With a null list the entry is dropped.
        /// </summary>
        private void AddDropDataInfo(DungeonDropInfo _drop_info) {
            if (dropInfoList != null) {
                dropInfoList.Add(_drop_info);
            }
        }
    }

    /// <summary>
    /// Holds no data itself; its methods work on the static dropInfoList.
    /// </summary>
    public static DropData data;

    /// <summary>
    /// Shared by every window instance and by DropData; OnProcess_Close clears it.
    /// </summary>
    public static List<DungeonDropInfo> dropInfoList = new List<DungeonDropInfo>();

    protected override SubWindowType GetWindowType() {
        return SubWindowType.dungeonDropInfo;
    }

    protected override void InitWindow() {
        if (null != scrollContent) {
            // Bound once, so the scroll content asks this window to fill each slot it shows.
            scrollContent.eventItemUpdate = OnUpdateItemSlot;
        }
    }

    protected override IEnumerator OnProcess_Open() {
        if (null != scrollContent) {
            scrollContent.TryListUpdate(dropInfoList.Count);
        }
        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        dropInfoList.Clear();
        yield return null;
    }

    /// <summary>
    /// An index outside the list leaves the slot as it is.
    /// </summary>
    private void OnUpdateItemSlot(int itemIdx, DungeonDropItem _instance) {
        if (dropInfoList == null || dropInfoList.Count <= 0) {
            return;
        }

        if (0 <= itemIdx && itemIdx < dropInfoList.Count) {
            _instance.Init(dropInfoList[itemIdx]);
        }
    }
}

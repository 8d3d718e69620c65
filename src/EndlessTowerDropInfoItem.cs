/*
 * Fills one row of the boss drop list: a floor number plus a map's first-clear reward. Exactly one
 * of three reward widgets draws the reward, chosen by the reward type. init hides all three first,
 * so a row reused by the scroll list keeps no stale widget.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessTowerDropInfoItem : MonoBehaviour {

	public DungeonDropItem_ActorType actorType;
	public DungeonDropItem_ItemType itemType;
	public DungeonDropItem_RewardType rewardType;

	public Text FloorText;

	public EndlessTowerDropInfoItem() {}

	private void CloseDropType() {
		actorType.gameObject.SetActive(false);
		itemType.gameObject.SetActive(false);
		rewardType.gameObject.SetActive(false);
	}

	/// <summary>
	/// 보스 층의 첫 클리어 보상 (영웅, 아이템, 그 밖의 보상 중 하나).
	/// </summary>
	public void init(GDS_ClientDefine.GDS_Map _map, int _floor) {
		CloseDropType();
		if(null != FloorText) {
			FloorText.text = _floor.ToString();
		}

		DungeonDropInfo info = new DungeonDropInfo();
		info.rewardType = (int)_map.FirstClearRewardType;
		info.count = _map.FirstClearRewardCount;
		// Actor and Item rewards put their ID in different DungeonDropInfo fields; any other type
		// goes to the generic reward widget with only type and count set.
		switch(_map.FirstClearRewardType) {
		case GDE_RewardType.Actor:
			info.actorID = _map.FirstClearRewardID;
			actorType.Init(info);
			actorType.gameObject.SetActive(true);
			break;
		case GDE_RewardType.Item:
			info.itemID = _map.FirstClearRewardID;
			itemType.Init(info);
			itemType.gameObject.SetActive(true);
			break;
		default:
			rewardType.Init(info);
			rewardType.gameObject.SetActive(true);
			break;
		}
	}
}

using UnityEngine;
using UnityEngine.UI;

public class EndlessTowerDropInfoItem : MonoBehaviour {

	public DungeonDropItem_ActorType actorType;
	public DungeonDropItem_ItemType itemType;
	public DungeonDropItem_RewardType rewardType;

	public Text FloorText;

	public EndlessTowerDropInfoItem() {}

	/// <summary>
	/// Hides all three drop views: actor, item and reward.
	/// </summary>
	private void CloseDropType() {
		actorType.gameObject.SetActive(false);
		itemType.gameObject.SetActive(false);
		rewardType.gameObject.SetActive(false);
	}
}

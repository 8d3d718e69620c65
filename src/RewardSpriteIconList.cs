/*
 * Maps a reward type to one of the sprites set in the inspector. A type without a case, or a
 * sprite left unset, gives null, so callers must handle null.
 */
using UnityEngine;

public class RewardSpriteIconList : MonoBehaviour
{
	public Sprite actor;
	public Sprite item;
	public Sprite gold;
	public Sprite gem;
	public Sprite friendshipPoint;
	public Sprite honorPoint;
	public Sprite guildPoint;
	public Sprite teamExp;
	public Sprite gachaActor;
	public Sprite gachaItem;
	public Sprite selectActor;
	public Sprite selectItem;
	public Sprite changeName;
    public Sprite monthlyGem;

    public Sprite GetSprite(GDE_RewardType _type)
    {
        switch (_type)
        {
		case GDE_RewardType.Actor: return actor;
		case GDE_RewardType.Item: return item;
		case GDE_RewardType.Gold: return gold;
		case GDE_RewardType.Gem: return gem;
		case GDE_RewardType.FriendshipPoint: return friendshipPoint;
		case GDE_RewardType.HonorPoint: return honorPoint;
		case GDE_RewardType.GuildPoint: return guildPoint;
		case GDE_RewardType.TeamExp: return teamExp;
		case GDE_RewardType.GachaActor: return gachaActor;
		case GDE_RewardType.GachaItem: return gachaItem;
		case GDE_RewardType.SelectActor: return selectActor;
		case GDE_RewardType.SelectItem: return selectItem;
		case GDE_RewardType.ChangeName: return changeName;
        // The daily gem package uses the monthlyGem sprite.
        case GDE_RewardType.DailyGemPackage: return monthlyGem;
        default: return null;
        }
    }

}

/*
 * Holds the display fields for one exploration's details; the only logic here puts a gold amount
 * into the gold reward slot when that slot is assigned.
 */
using UnityEngine;

public class ExploreInfo : MonoBehaviour
{
	public UnityEngine.UI.Text _TextTime;
	public UnityEngine.UI.Text _TextRewardExp;
	public UnityEngine.UI.Text _TextReqCount;
	public RewardItem _rewarditemslot;
	public RewardItem _rewardGolditemslot;
	public ActorAttributeGroup AttributeGroup;

	private GDS_ClientDefine.GDS_Explore gdsExplore = new GDS_ClientDefine.GDS_Explore();

	#region [ MonoBehaviour ]

	void RewardGold(int GoldValue)
	{
		if (null != _rewardGolditemslot)
		{
			_rewardGolditemslot.SetRewardImage(GDE_RewardType.Gold, GoldValue);
		}
	}

    #endregion
}

/*
 * Fills one row of the guild attendance reward list from a data-sheet entry: a localized
 * description built with the required member count, and up to two reward slots. Init stores the
 * entry so that SetReward can read its reward fields by slot index.
 */
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;
using GDS = GDS_ClientDefine;

public class GuildAttendanceRewardListItem : MonoBehaviour {

	public Text destText;

	public RewardItem[] rewardItemArray;
	GDS.GDS_Check_Attendance_Guild _attendRewardScript = null;
 

	/// <summary>
	/// One attendance step: the member count it needs and its two rewards.
	/// </summary>
	public void Init(GDS.GDS_Check_Attendance_Guild _script)
	{
		_attendRewardScript = _script;

		if (null != destText) {
			destText.text = LocalizeMgr.GetLocalizeString(_script.InName, _script.Member.ToString());
		}

		if (null != rewardItemArray) {
			// Slots after the second are passed to SetReward but left untouched there.
			for (int i = 0, count = rewardItemArray.Length; i < count; ++i) {
				SetReward(i, rewardItemArray[i]);
			}
		}
	}

	void SetReward(int _index, RewardItem _reward_item)
	{
		switch( _index )
		{
			case 0:
				Helper_Item.SetReward(_reward_item, _attendRewardScript.RewardType1, _attendRewardScript.RewardValue1, 0);
				break;
			case 1:
				Helper_Item.SetReward(_reward_item, _attendRewardScript.RewardType2, _attendRewardScript.RewardValue2, 0);
				break;
		}
	}
}

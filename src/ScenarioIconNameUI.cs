/*
 * Controls the area under a scenario icon: the name or lock text, a clear mark, and a first-clear
 * reward with its background. ClearFirstReward empties the reward and hides its background and the
 * clear mark; SetFirstClearReward fills the reward through Helper_Item and shows the background.
 */
using UnityEngine;

public class ScenarioIconNameUI : MonoBehaviour
{
	public GameObject nameText;
	public GameObject lockNameText;
	public GameObject clearImg;
	public GameObject rewardBGImg;
	public RewardItem tenMapFirstClear;

	public UIAssetIcon[] runeSetImg;
	private int _runeSetID = 0;

	public void SetActiveNameTextObj(bool _is_lock)
	{
		if(null != nameText)
			UIMgr.SetActive(nameText, !_is_lock);

		if(null != lockNameText)
			UIMgr.SetActive(lockNameText, _is_lock);
	}

	public void ClearFirstReward()
	{
		if(null != tenMapFirstClear)
			tenMapFirstClear.Clear();

		UIMgr.SetActive(rewardBGImg, false);
		UIMgr.SetActive(clearImg, false);
	}

	public void SetFirstClearReward(GDE_RewardType _reward_type, int _reward_val)
	{
		Helper_Item.SetReward(tenMapFirstClear, _reward_type, _reward_val);
		UIMgr.SetActive(rewardBGImg, true);
	}
}

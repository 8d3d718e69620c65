/*
 * Shows one reward line of an exploration result, switching between paired success and failure
 * texts and sounds. ItemInit caches the RewardItem on the same object, and RewardSetting passes
 * reward data to that cached item, so ItemInit must run first.
 */
using UnityEngine;

public partial class ExploreBatchListItem : MonoBehaviour
{
    public LocalizeString[] text_Success;           //Active된것을 찾아서 수행되기 위해 배열로 저장
    public LocalizeString[] text_Fail;              //Active된것을 찾아서 수행되기 위해 배열로 저장

    public GameObject go_SuccessSound;              //Succes 보드 Sound
    public GameObject go_FailSound;                 //Fail 보드 Sound

    private RewardItem _rewardItem = null;

	public void ItemInit(bool isSuccess)
	{
		if (_rewardItem == null)
		{
			_rewardItem = GetComponent<RewardItem>();
		}

        ActiveObject(isSuccess);
	}

	public void RewardSetting(
			GDE_RewardType _reward_type,
			int _reward_val,
			int _reward_count = 0,
			bool _is_count = false,
			RuneAbilityInfo _arrRunAbility = null
		)
	{
		Helper_Item.SetReward(_rewardItem, _reward_type, _reward_val, _reward_count, _is_count, _arrRunAbility, null);
	}

    void ActiveObject(bool isSuccess)
    {
        if(text_Success == null || text_Fail == null)
        {
            return;
        }

        // The two arrays must be parallel: the loop walks the chosen array but toggles entry i of
        // both, so the other array needs at least as many entries.
        LocalizeString[] localizString = (isSuccess == true) ? text_Success : text_Fail;

        for (int i = 0; i < localizString.Length; i++)
        {
            LocalizeString thisLocalizString = localizString[i];
            if (thisLocalizString == null)
                continue;

            this.SetLocalize(isSuccess, thisLocalizString);

            text_Success[i].gameObject.SetActive(isSuccess);
            text_Fail[i].gameObject.SetActive(!isSuccess);
        }

        // Each sound object is active only for its own outcome.
        if (go_SuccessSound != null)
        {
            go_SuccessSound.SetActive(isSuccess);
        }
        if(go_FailSound != null)
        {
            go_FailSound.SetActive(!isSuccess);
        }
    }

    /// <summary>
    /// 성공/실패 글자를 지금 언어로 다시 쓴다.
    /// </summary>
    void SetLocalize(bool isSuccess, LocalizeString _localize)
    {
        if (null != _localize)
            _localize.RefreshLocale();
    }
}

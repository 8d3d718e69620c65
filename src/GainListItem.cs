/*
 * Fills one reward row: each Init overload sets gain, then SetData clears the RewardItem, hands
 * the icon to Helper_Item.SetReward and writes "name xcount" into descText. Row data comes either
 * from a RewardData or from a MailListData, whose reward fields map onto the same three values.
 */
using LitJson;


using UnityEngine;
using UnityEngine.UI;

//--------------------------------------------------
// 획득 아이템 바
//--------------------------------------------------
public partial class GainListItem : MonoBehaviour
{
	public RewardItem rewardItem;
	public Text descText;

	bool gain = true;

	public void Init(RewardData _data, bool _gain = true)
	{
		gain = _gain;
		SetData(_data.itemType, _data.value, _data.count);
	}

	public void Init(MailListData _data)
	{
		gain = true;
		SetData(_data.eRewardType, _data.rewardValue, _data.rewardCount);
	}

	private void SetData(GDE_RewardType _reward_type, int _reward_value, int _reward_count)
	{
		Clear();

		// Only these five types carry a table id in value; every other type passes -1, so
		// SetReward gets no id for it.
		int _id = (_reward_type == GDE_RewardType.Actor ||
			_reward_type == GDE_RewardType.Rune ||
			_reward_type == GDE_RewardType.RuneFixedAbility ||
			_reward_type == GDE_RewardType.Item ||
			_reward_type == GDE_RewardType.Package) ? _reward_value : -1;

		Helper_Item.SetReward(rewardItem, _reward_type, _id, _reward_count, false);

		if (null != descText)
		{
			descText.text = GetDescText(_reward_type, _reward_value, _reward_count);
		}
	}

	/// <summary>
	/// "name x count": an item, hero or rune by its table name, anything else by its reward name.
	/// </summary>
	private string GetDescText(GDE_RewardType _reward_type, int _reward_value, int _reward_count)
	{
		string name_key = null;
		switch (_reward_type)
		{
			case GDE_RewardType.Item:
				GDS_ClientDefine.GDS_Item item_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(_reward_value);
				name_key = (null != item_script) ? item_script.InName : null;
				break;
			case GDE_RewardType.Actor:
				GDS_ClientDefine.GDS_Actor actor_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_reward_value);
				name_key = (null != actor_script) ? actor_script.InName : null;
				break;
			case GDE_RewardType.Rune:
				GDS_ClientDefine.GDS_Rune rune_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_reward_value);
				name_key = (null != rune_script) ? rune_script.InName : null;
				break;
		}

		// Falls back to the reward type's name key when the type is not Item, Actor or Rune, or
		// when the table has no row for the value.
		if (null == name_key)
		{
			name_key = RewardTypeUI.GetRewardNameKey(_reward_type);
		}

		string name = LocalizeMgr.GetLocalizeString(name_key);
		// The count is raised to at least 1 before conversion, so a count of 0 or -3 is passed as
		// 1.
		return string.Format("{0} x{1}", name, Helper_Account.ConvertGoodsNumber(Mathf.Max(1, _reward_count)));
	}

	public void Clear()
	{
		if (null != rewardItem)
		{
			rewardItem.Clear();
		}
	}
}

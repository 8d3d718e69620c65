
/*
 * Holds mission and achievement progress as a MissionItemFlag bit set, plus an alignType that
 * follows the last Reward or Receive flag added. ClearMissionData bundles one of each with its
 * category.
 */
using ProtoDefine.GameProtocol;

/// <summary>
/// As a struct, a copy taken from a list or field must be written back for flag changes to stick.
/// </summary>
public struct MissionItemData
{
	public GDE_MissionDayType day_type;

	public GDE_MissionType type;
	public int count;

	public MissionItemFlag missionItemFlag;
	public MissionAlignType alignType;

	public void AddMissionItemFlag( MissionItemFlag _flag )
	{
		// Flags combine with OR. Any flag other than Reward or Receive leaves alignType unchanged,
		// and removing a flag never resets alignType.
		missionItemFlag |= _flag;

		switch( _flag )
		{
		case MissionItemFlag.Reward:
			alignType = MissionAlignType.Reward;
			break;
		case MissionItemFlag.Receive:
			alignType = MissionAlignType.Receive;
			break;
		}
	}

	public void RemoveMissionItemFlag( MissionItemFlag _flag )
	{
		missionItemFlag = ( missionItemFlag & ~_flag );
	}

	public bool IsMissionItemFlag( MissionItemFlag _flag )
	{
		// Returns true when any bit of _flag is set, so a combined mask passes on a single match.
		return ( 0 != ( missionItemFlag & _flag ) );
	}
}

public struct AchieveData
{
	public MissionItemFlag missionItemFlag;
	public MissionAlignType alignType;

	public GDE_AchieveType type;
	public int id;
	public int count;

	public GDS_ClientDefine.GDS_Achieve script;

	public void AddMissionItemFlag( MissionItemFlag _flag )
	{
		missionItemFlag |= _flag;

		switch( _flag )
		{
		case MissionItemFlag.Reward:
			alignType = MissionAlignType.Reward;
			break;
		case MissionItemFlag.Receive:
			alignType = MissionAlignType.Receive;
			break;
		// Unlike MissionItemData, adding MissionItemFlag.None also sets alignType to None.
		case MissionItemFlag.None:
			alignType = MissionAlignType.None;
			break;
		}
	}

	public void RemoveMissionItemFlag( MissionItemFlag _flag )
	{
		missionItemFlag = ( missionItemFlag & ~_flag );
	}

	public bool IsMissionItemFlag( MissionItemFlag _flag )
	{
		return ( 0 != ( missionItemFlag & _flag ) );
	}

}

public class ClearMissionData
{
	public MissionCategoryType type;
	public MissionItemData missionData;
	public AchieveData achieveData;
}

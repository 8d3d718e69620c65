/*
 * Compact summary of an arena opponent: level, nickname, grade icon and grade name, score and a
 * row of hero slots. Both data-specific Init overloads unpack into the five-argument Init. That
 * Init clears every slot before writing, so slots beyond the new team's size end up empty rather
 * than stale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ProtoDefine;

public partial class ArenaPrepare_MatchMiniInfo : MonoBehaviour
{
	/// <summary> 레벨 </summary>
    public Text levelText;
	/// <summary> 닉네임 </summary>
    public Text nickNameText;

	/// <summary> 등급 </summary>
    public ArenaGradeUI gradeUI;
	/// <summary> 등급 텍스트 </summary>
    public LocalizeString areanaGradeText;
	/// <summary> 아레나 점수 텍스트 </summary>
    public Text areanaScoreText;

	public List<ActorSlotUI> slotList;

    #region Data Init
    public void Init(ArenaMatchListData _match_data, BattleActorDataGroup _actor_group)
    {
        Init(_match_data.level, _match_data.nickName, _match_data.grade, _match_data.score, _actor_group);
    }

    public void Init(ArenaRecordListData _record_data, BattleActorDataGroup _actor_group)
    {
        Init(_record_data.enemyLevel, _record_data.enemyNickName, _record_data.enemyGrade, _record_data.enemyScore, _actor_group);
    }

    /// <summary>
    /// All values are written unconditionally; each target field is skipped only when it is not
    /// assigned.
    /// </summary>
    public void Init(int _level, string _nick_name, int _grade, int _score, BattleActorDataGroup _actor_group)
    {
        // Clearing first matters because SetActorList stops at the team's slot count and leaves
        // later slots alone.
        ClearActorList();

        SetLevel(_level);
        SetNickName(_nick_name);
        SetArenaGrade(_grade);
        SetArenaScore(_score);
        SetActorList(_actor_group);
    }

    public void Clear()
    {
        ClearActorList();
    }

    /// <summary>
    /// Unlike the match list row, the level is shown as a bare number, including 0.
    /// </summary>
    private void SetLevel(int _level)
    {
        if (null != levelText)
            levelText.text = _level.ToString();
    }

    private void SetNickName(string _nick_name)
    {
        if (null != nickNameText)
            nickNameText.text = _nick_name;
    }

    private void SetArenaScore(int _score)
    {
        if (null != areanaScoreText)
            areanaScoreText.text = _score.ToString();
    }

    private void SetActorList(BattleActorDataGroup _group)
    {
        if ( null != slotList && null != _group)
        {
			// Fills slots in order up to the smaller of the slot list length and the team's
			// slotCount. With 5 slots and slotCount 3, slots 0 to 2 are filled and the loop
			// returns. A null slot entry is skipped but still uses its index. A null group leaves
			// every slot cleared.
			int actor_count = _group.slotCount;
            int list_count = slotList.Count;

            for(int index=0; index<list_count; ++index)
            {
                if (index >= actor_count)
                    return;

                if (null == slotList[index])
                    continue;

                BattleActorData actor_data = _group.GetActor(index);

                slotList[index].Init(actor_data);
            }
        }
    }

    private void ClearActorList()
    {
        if( null != slotList)
        {
			for (int i = 0, max = slotList.Count; i < max; ++i)
			{
				if (null != slotList [i])
					slotList [i].Clear ();
			}
		}
	}
	#endregion

    private void SetArenaGrade(int _grade)
    {
        if (null != gradeUI)
            gradeUI.SetGrade(_grade);

        // The grade name comes from the GDS_ArenaGrade sheet row keyed by the grade. When no row
        // exists, the icon is still set but the name text keeps its previous key.
        GDS_ClientDefine.GDS_ArenaGrade script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ArenaGrade>(_grade);
        if (null != areanaGradeText && null != script)
            areanaGradeText.SetLocaleKey(script.InName);
    }
}

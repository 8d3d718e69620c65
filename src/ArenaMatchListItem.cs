/*
 * Shows one opponent row in an arena match list. Init copies the result, match serial and account
 * id from an ArenaMatchListData and writes level, nickname, score and grade into whichever UI
 * fields are assigned. Clear resets the same values to zero or empty. Both Init and Clear end by
 * recomputing the select button from the stored result. OnClickSelectEnemy later uses the stored
 * serial to request that opponent's match info for the current battle's map type.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine;

public partial class ArenaMatchListItem : MonoBehaviour
{
	/// <summary> 레벨 </summary>
    public Text levelText;
	/// <summary> 닉네임 </summary>
    public Text nickNameText;
	/// <summary> 점수 </summary>
    public Text scoreText;
    /// <summary> 아레나 등급 </summary>
    public ArenaGradeUI gradeUI;
	/// <summary> 명예 점수 </summary>
    public Text honorCountText;

	/// <summary> 적 선택 버튼 </summary>
    public Button selectEnemyBtn;
	/// <summary> 적 선택 버튼 텍스트 </summary>
    public LocalizeString selectEnemyBtnText;

    private BattleFinishType _playResult;
    private ulong _enemyAccountID;
    private ulong _matchSerial;

	#region Interface Index
	/// <summary> 아레나 Minor 매치 UI 데이터 초기화 인터페이스 </summary>
	public void Init(ArenaMatchListData _data)
    {
        // A null entry logs only in debug builds and then falls back to Clear. This way a reused
        // row does not keep the previous opponent's serial, level, nickname or score.
        if ( _data != null)
        {
            _playResult = _data.playResult;

            _matchSerial = _data.matchSerial;
            _enemyAccountID = _data.accountID;

            SetLevel(_data.level, _data.nickName);
            SetNickName(_data.nickName);
            SetScore(_data.score);
            SetGrade(_data.grade);

            // Must come after _playResult is assigned, because both the button's interactable
            // state and its label are derived from it.
            ReflashButtonState();
        }
        else
        {
            if (Debug.isDebugBuild)
                Debug.LogError("data is null");
            
            Clear();
        }
    }

	/// <summary> 아레나 Minor 매치 UI 데이터 클리어 인터페이스 </summary>
    public void Clear()
    {
        // None is the unplayed value, so a cleared row counts as a valid battle in IsValidBattle.
        _playResult = BattleFinishType.None;

        _matchSerial = 0;
        _enemyAccountID = 0;

        SetLevel(0, string.Empty);
        SetNickName(string.Empty);
        SetScore(0);
        SetGrade(0);

        ReflashButtonState();
    }

	/// <summary>
	/// True for every result except Win, so unplayed rows can be picked and rows already won
	/// against cannot.
	/// </summary>
	public bool IsValidBattle()
    {
        return BattleFinishType.Win != _playResult;
    }
    #endregion

    #region Set Data
    private void SetNickName(string _nick_name)
    {
        if (null != nickNameText)
            nickNameText.text = _nick_name;
    }

    private void SetScore(int _score)
    {
        if (null != scoreText)
            scoreText.text = _score.ToString();
    }

    private void ReflashButtonState()
    {
        if( null != selectEnemyBtn)
            selectEnemyBtn.interactable = IsValidBattle();

        if( null != selectEnemyBtnText)
        {
            // A valid row shows the localized battle label; otherwise the row shows the result
            // text instead.
            if(IsValidBattle())
                selectEnemyBtnText.SetLocaleKey("ui_arena_match_list_btn_battle");

            else
            {
                if (BattleFinishType.Win == _playResult)
                    selectEnemyBtnText.SetCustomText("Win");

                else
                    selectEnemyBtnText.SetCustomText("Lose");
            }
        }
    }
    #endregion

    #region Set Data (level, grade)
    /// <summary>
    /// A level of 0 or below gives an empty label, which is what Clear's 0 produces; a level of 12
    /// gives "Lv.12".
    /// </summary>
    private void SetLevel(int _level, string _nick_name)
    {
        if (null != levelText)
            levelText.text = (0 < _level) ? string.Format("Lv.{0}", _level) : string.Empty;
    }

    private void SetGrade(int _grade)
    {
        if (null != gradeUI)
            gradeUI.SetGrade(_grade);
    }
    #endregion

    /// <summary>
    /// 상대 선택: 그 상대의 팀을 묻는다 (현재 전투인 아레나의 상대).
    /// </summary>
    public void OnClickSelectEnemy()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        // The request is sent only when the battle is valid, the serial is non-zero (0 is the
        // cleared value) and a current battle handler exists. Otherwise the click does nothing.
        if (IsValidBattle() && 0 != _matchSerial && null != handle)
            ArenaDataMgr.Instance.TryMatchInfo(handle.fixedMapType, ProtoDefine.GameProtocol.PVPMatchType.Rival, _matchSerial);
    }
}

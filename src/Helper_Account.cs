using UnityEngine;

public class Helper_Account
{
    // 팀 레벨 exp 데이터 검사에 사용
    static public bool isTeamLevelExp { get; set; }

    /// <summary>
    /// Team exp is checked by exactly the same rules as actor exp.
    /// </summary>
    static public bool IsvalidExpData(ExpData team_exp_table)
    {
        return Helper_Actor.IsvalidExpData(team_exp_table);
    }

    /// <summary>
    /// 재화 수량 표시 (천 단위 구분)
    /// </summary>
    static public string ConvertGoodsNumber(int _value)
    {
        return _value.ToString("#,##0");
    }

    static public string ConvertGoodsNumber(float _value)
    {
        return ConvertGoodsNumber(Mathf.RoundToInt(_value));
    }

    /// <summary>
    /// 컨텐츠 열림: 컨텐츠 열림 표의 계정 레벨에 닿았고 서버가 막지 않은 컨텐츠 (표에 없는 컨텐츠는 열려 있다)
    /// </summary>
    static public bool IsUnlockLevel(GDE_MapType _map_type)
    {
        if (ContentsUnlockChecker.Instance.IsLockContents(_map_type))
            return false;

        foreach (GDS_ClientDefine.GDS_ContentsUnlock unlock in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ContentsUnlockMgr>().DataList.Values)
        {
            if (unlock.MapType == _map_type)
                return AccountMgr.Instance.level >= unlock.UnlockLevel;
        }
        return true;
    }

    /// <summary>
    /// 잠긴 컨텐츠면 아직 열리지 않았다고 알린다
    /// </summary>
    static public bool CheckUnlockLevel(GDE_MapType _map_type)
    {
        if (IsUnlockLevel(_map_type))
            return true;

        Helper_MsgBox.ShowMsg("ui_content_lock", Helper_BattleStage.GetMapName(_map_type));
        return false;
    }

    // 로비 자동 팝업은 가입 튜토리얼을 마친 뒤에만
    static public bool CheckAutoPopupPrevTutorial()
    {
        return Account.TUTORIAL.Contains(GDEDataConst.TUTORIAL_JOIN);
    }
}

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

    // 재화 수치 표시: 세 자리마다 쉼표 (12345 -> "12,345")
    static public string ConvertGoodsNumber(double _value)
    {
        return _value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }

    // 로비 자동 팝업은 가입 튜토리얼을 마친 뒤에만
    static public bool CheckAutoPopupPrevTutorial()
    {
        return Account.TUTORIAL.Contains(GDEDataConst.TUTORIAL_JOIN);
    }
}

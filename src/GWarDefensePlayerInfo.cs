//====================================================================================
// 방어하는 플레이어의 정보
//====================================================================================
public class GWarDefensePlayerInfo : GWarPlayerInfo
{
    public GWarDefensePlayerInfo()
    {
        // Resets the inherited fields and every counter before server data arrives.
        Clear();
    }



    public int damage { get; private set; }
    public bool isBattle { get; private set; }
    // 플레이된 라운드 횟수
    public int play { get; private set; }
    public int score { get; private set; }
    public int win { get; private set; }



    // 방어수호대 처치 정보
    public bool isDead
    {
        get { return remainHP <= 0; }
    }
    // 체력 잔량
    public int remainHP
    {
        // GWarDefenseAreaGroup sums this value into remainTotalHP, and isDead treats any result of
        // 0 or less as defeated.
        get { return ExtendMath.MinusClamp(100, damage, 0, 100); }
    }
    // 체력 비율 : 0 ~ 1
    public float hpPercent
    {
        get { return ExtendMath.PercentClamp(100f, remainHP); }
    }



    protected override void Clear()
    {
        base.Clear();

        damage = 0;
        isBattle = false;
        play = 0;
        score = 0;
        win = 0;
    }



    // 갱신
    public void UpdateDefense(ProtoDefine.GameProtocol.DefGWarDefense _attack)
    {
        // Every field is overwritten from the message with no change check and no event, unlike
        // GWarAttackPlayerInfo.UpdateAttack.
        damage = _attack.damage;
        isBattle = _attack.isBattle;
        play = _attack.play;
        score = _attack.score;
        win = _attack.win;
    }
}

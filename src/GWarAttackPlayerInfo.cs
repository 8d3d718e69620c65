//====================================================================================
// 공격하는 플레이어의 정보
//====================================================================================
public class GWarAttackPlayerInfo : GWarPlayerInfo
{
    public GWarAttackPlayerInfo()
    {
        // Resets the inherited fields and every counter to 0 before any server data arrives.
        Clear();
    }



    public int attackSlot { get; private set; }
    public long attackStart { get; private set; }
    public int damage { get; private set; }
    // 현재 플레이한 라운드 횟수
    public int play { get; private set; }
    public int score { get; private set; }
    public int win { get; private set; }



    // 도전 가능 횟수가 남아있는지
    public bool hasAttackChance
    {
        get { return 0 < remainAttackChance; }
    }
    // 도전 가능 횟수
    public int remainAttackChance
    {
        // Not clamped, so it goes below zero if play exceeds GameDB.Guild.AttackChance. For
        // example, a limit of 3 with play 2 gives 1, and play 3 gives 0, making hasAttackChance
        // false.
        get { return GameDB.Guild.AttackChance - play; }
    }



    protected override void Clear()
    {
        base.Clear();

        attackSlot = 0;
        attackStart = 0;
        damage = 0;
        play = 0;
        score = 0;
        win = 0;
    }



    // 갱신
    public void UpdateAttack(ProtoDefine.GameProtocol.DefGWarAttack _attack)
    {
        attackSlot = _attack.attackSlot;
        attackStart = _attack.attackStart;
        damage = _attack.damage;
        play = _attack.play;



        // 내 정보이면 남은 도전 횟수 알림
        if (true == isMyInfo && null != GuildWarMgr.eventChangedRemainPlayAttackChance)
        {
            // Raised after play is assigned, so the count passed is current. score and win are
            // assigned only afterwards, so a handler reading them still sees their previous
            // values.
            GuildWarMgr.eventChangedRemainPlayAttackChance(remainAttackChance);
        }



        score = _attack.score;
        win = _attack.win;
    }
}

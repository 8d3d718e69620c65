/*
 * Shows one battle's contribution split as a total and three bars. BattleStatistics adds damage,
 * tanking (Stuck) and heal into TotalContribute when it is built. Opening reads the static
 * BattleStatisticsInfo and sets the total text, three progress bars scaled from 0 to the total,
 * and three fill images whose amounts stack: damage, then damage plus tanking, then all three.
 * Closing sets every value to 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public struct BattleStatistics
{
    public BattleStatistics(int _Damage, int _Stuck, int _Heal)
    {
        Damage = _Damage;
        Stuck = _Stuck;
        Heal = _Heal;
        // Computed once here, and the private setters keep it equal to the three parts. A
        // default-constructed value has all four at 0.
        TotalContribute = Damage + Stuck + Heal;
    }
    public int TotalContribute { get; private set; }
    public int Damage { get; private set; }
    public int Stuck { get; private set; }
    public int Heal { get; private set; }

}

public class subwindowStatistics : SubWindow
{
    public Text TotalText;
    /// <summary>
    /// Needs at least three images: 0 for damage, 1 for damage plus tanking, 2 for all three.
    /// </summary>
    public List<Image> FilListImages;
    public ProcessBarUI DamageBar;
    public ProcessBarUI StuckBar;
    public ProcessBarUI HealBar;

    private int TotalDamage;

    /// <summary>
    /// Static so it can be set before the window opens (the player team's totals, set when a battle
    /// finishes); OnProcess_Open reads it.
    /// </summary>
    static public BattleStatistics BattleStatisticsInfo;
    //-------------------------------------------------------------------------------

    public void SetData(BattleStatistics _battleStatistics)
    {
        // This must be set before the bars, because all three use it as their maximum.
        TotalDamage = _battleStatistics.TotalContribute;
        SetTotal(TotalDamage);
        SetDamage(_battleStatistics.Damage);
        SetStuck(_battleStatistics.Stuck);
        SetHeal(_battleStatistics.Heal);
    }

    void SetTotal(int Total)
    {
        if (null != TotalText)
        {
            // "#,##0" groups thousands. With a comma separator, 1234567 shows as "1,234,567", and
            // 0 shows as "0".
            TotalText.text = Total.ToString("#,##0");
        }
    }

    void SetDamage(int Damage)
    {
        DamageBar.Init(0, TotalDamage);
        DamageBar.SetCurValue(Damage);
        // Damage 600 out of a total of 1000 gives a fill of 0.6.
        FilListImages[0].fillAmount = (float)Damage/ (float)TotalDamage;
    }

    void SetStuck(int Stuck)
    {
        StuckBar.Init(0, TotalDamage);
        StuckBar.SetCurValue(Stuck);
        // This reads image 0, so SetDamage must run first. With the figures above, 0.6 + 300/1000
        // = 0.9.
        FilListImages[1].fillAmount = FilListImages[0].fillAmount + (float)Stuck / (float)TotalDamage;
    }

    void SetHeal(int Heal)
    {
        HealBar.Init(0, TotalDamage);
        HealBar.SetCurValue(Heal);
        // Heal fill stacks on tanking: 0.9 + 100/1000 = 1.0.
        FilListImages[2].fillAmount = FilListImages[1].fillAmount + (float)Heal / (float)TotalDamage;
    }

    /// <summary>
    /// TotalDamage keeps the last total, so the bars keep that maximum. Every fill becomes 0 when
    /// that total is above 0.
    /// </summary>
    void Clear()
    {
        SetTotal(0);
        SetDamage(0);
        SetStuck(0);
        SetHeal(0);
    }
    //-------------------------------------------------------------------------------
    protected override void InitWindow()
    {
    }
    //-------------------------------------------------------------------------------
    protected override IEnumerator OnProcess_Open()
    {
        SetData(BattleStatisticsInfo);
        yield return null;
    }
    //-------------------------------------------------------------------------------
    protected override IEnumerator OnProcess_Close()
    {
        Clear();
        yield return null;
    }

    //-------------------------------------------------------------------------------
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.stat;
    }

}

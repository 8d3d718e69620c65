using UnityEngine;

/// <summary>
/// Holds only references for the wildcard marker and attack keys; the rest comes from
/// GuildMemberUI.
/// </summary>
public class GuildSiegeAttackMemberListItem : GuildMemberUI 
{
    public GameObject wildCardObj;
    public GameObject[] attackKeyArray;

    /// <summary>
    /// An attacker with one key per attack left; the wild card marks one who has spent them all.
    /// </summary>
    public void Init(GWarAttackPlayerInfo _attack_info)
    {
        if (null == _attack_info)
        {
            return;
        }

        Init(_attack_info.accountSerial, _attack_info.heroID, _attack_info.accountLevel, _attack_info.nickName,
            (int)GDE_GuildMemberType.Member, _attack_info.arenaGrade, _attack_info.arenaScore);

        if (null != attackKeyArray)
        {
            for (int i = 0; i < attackKeyArray.Length; ++i)
            {
                UIMgr.SetActive(attackKeyArray[i], i < _attack_info.remainAttackChance);
            }
        }

        UIMgr.SetActive(wildCardObj, false == _attack_info.hasAttackChance);
    }
}

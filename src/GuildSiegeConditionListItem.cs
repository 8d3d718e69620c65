/*
 * A defender's condition row that reuses the tower icon's setters: it stores serials for the log
 * request, then sets the icon, HP bar, level and name.
 */
using UnityEngine;

public class GuildSiegeConditionListItem : GuildSiegeDefenseTowerIcon 
{
    public void Init(ulong _match_serial, GWarDefensePlayerInfo _info)
    {
        if (null == _info)
        {
            return;
        }
        accountSerial = _info.accountSerial;
        matchSerial = _match_serial;

        SetActorIcon(_info.heroID);
        SetHpBar(_info.hpPercent);

        SetLevelAndName(_info.accountLevel, _info.nickName);
    }
}

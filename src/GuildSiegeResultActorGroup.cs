/*
 * Fills one side of a siege result: guild name, player level and name, kill count, guild mark and
 * battle actor slots. Each setter stands alone and skips an unassigned widget.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeResultActorGroup : MonoBehaviour
{
    public Text txtGuildName;

    public Text txtPlayerName;
    public GuildMark comGuildMark;
    public Text txtKillCount;

    public BattleActorSlotGroupUI comBattleActorSlotGroup;

    // method

    #region Method private: 
    public void UpdateGuildName(string _guild_name)
    {
        if (null != txtGuildName)
        {
            txtGuildName.text = _guild_name;
        }
    }

    public void UpdatePlayerName(int _account_level, string _account_name)
    {
        if (null != txtPlayerName)
        {
            // Level 12 and the name "Hero" read "Lv.12 Hero".
            txtPlayerName.text = string.Format("Lv.{0} {1}", _account_level, _account_name);
        }
    }

    public void UpdateKillCount(int _kill_count)
    {
        if (null != txtKillCount)
        {
            txtKillCount.text = _kill_count.ToString();
        }
    }

    public void UpdateGuildMark(int _bg_index, int _bg_color, int _index, int _color)
    {
        if (null != comGuildMark)
        {
            // GuildMark.Init takes the mark index and colour before the background index, so the
            // arguments go in a different order than they arrive.
            comGuildMark.Init(_index, _color, _bg_index);
        }
    }

    public void UpdateActorData(BattleActorDataGroup _actor_group)
    {
        if (null != comBattleActorSlotGroup)
        {
            comBattleActorSlotGroup.Init(_actor_group, false, true);
        }
    }
    #endregion
}

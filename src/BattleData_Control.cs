/// <summary>
/// Tracks auto-battle and repeat-battle settings for a battle. The map type chooses an
/// AutoBattleType, which decides whether isAutoBattle follows the player's saved choice or is
/// forced on or off. The player's choice is loaded from DataStorage at construction and saved on
/// each change. Repeat battle counts runs from 1 up to GameDB.AutoScenarioCount and switches
/// auto-battle on when enabled.
/// </summary>
public class BattleData_Control
{
    AutoBattleType curAutoBattleType;

    private bool _user_autoBattle = DataStorage.Battle.LoadAutoBattle();
    private bool _user_macro_skill;
    private bool _repeatBattle;
    private int	_repeatBattleCount = 1;

    public bool IsRepeatBattle { get { return _repeatBattle; } }
    public int RepeatBattleCount { get { return _repeatBattleCount; } }

    public bool isAutoBattle
    {
        get
        {
            // Only Normal defers to the player's setting; a type outside the three cases gives
            // false.
            switch (curAutoBattleType)
            {
                case AutoBattleType.Normal:
                    return _user_autoBattle;
                case AutoBattleType.AlwaysOn:
                    return true;
                case AutoBattleType.AlwaysOff:
                    return false;
            }
            return false;
        }
    }

    public void SetAutoBattleType(BattleHandle _handle)
    {
        if (_handle != null)
        {
            switch (_handle.fixedMapType)
            {
               
                case GDE_MapType.GuildSiege:
                    curAutoBattleType = AutoBattleType.Normal;
                    break;
                case GDE_MapType.Scenario:
                    curAutoBattleType = CheckClearMap() ? AutoBattleType.Normal : AutoBattleType.AlwaysOff;
                    break;

                default:
                    curAutoBattleType = AutoBattleType.Normal;
                    break;
            }
        }
        else
        {
            curAutoBattleType = AutoBattleType.Normal;
        }
    }

    public void SetUser_AutoBattle(bool _is_on)
    {
        if (_user_autoBattle != _is_on)
        {
            _user_autoBattle = _is_on;

            // Saved only when the value changes, so repeated calls with the same value cause no
            // write.
            DataStorage.Battle.SaveAutoBattle(_is_on);
        }
    }

    public bool IsUsableAutoBattleControl()
    {
        return curAutoBattleType == AutoBattleType.Normal;
    }
    public bool IsAlwaysAutoBattle()
    {
        return curAutoBattleType == AutoBattleType.AlwaysOn;
    }

    public bool IsAlwaysOff()
    {
        return curAutoBattleType == AutoBattleType.AlwaysOff;
    }

    bool CheckClearMap()
    {
        return true;
    }


    //반복전투기능 
    public void SetUser_RepeatBattle(bool _isActive)
    {
        if (_repeatBattle != _isActive)
        {
            _repeatBattle = _isActive;
            // Turning repeat off resets the count to 1. Turning it on keeps the count and forces
            // auto-battle on, which also saves that setting.
            if (!_repeatBattle)
                _repeatBattleCount = 1;

            if (_repeatBattle && !_user_autoBattle)
                SetUser_AutoBattle(true);
        }
    }

    public bool CheckRepeatBattleCount()
    {
        return _repeatBattleCount < GameDB.AutoScenarioCount;
    }

    public void AddRepeatBattleCount()
    {
        // The count stops at the cap. With AutoScenarioCount 3 it goes 1, 2, 3; at 3,
        // CheckRepeatBattleCount turns false, and IsFinishRepeatBattle turns true while repeat is
        // on.
        if (_repeatBattleCount < GameDB.AutoScenarioCount)
            _repeatBattleCount++;
    }
    public bool IsFinishRepeatBattle()
    {
        if (_repeatBattle && !CheckRepeatBattleCount())
            return true;

        return false;
    }

}

/*
 * Holds the text fields and grade/class widgets for a hero's stats in the dictionary, with helpers
 * that format one stat and compare a script's grade with the stored one.
 */
using UnityEngine;
using System.Collections.Generic;
using GDS_ClientDefine;
using UnityEngine.UI;

public class DictionarySelectedActorInfo : MonoBehaviour
{
    public Text    combatValText;
    public Text    attackValText;
    public Text    magicValText;
    public Text    staminaValText;
    public Text    defenseValText;
    public Text    resistValText;
    public Text    levelText;

    public ActorGradeUI actorGrade;
    public ActorClassUI actorClass;

    // Grade
    private int _actorGrade = 0;
    private int _bundleID = 0;
    // Actor
    private GDS_ClientDefine.GDS_Actor  _actorScript = null;
    private List<GDS_Actor> _dictionaryActorList = new List<GDS_Actor>();

    public bool isChangedGrade { get; set; }

    void SetGrade()
    {
        if (null != actorGrade)
            actorGrade.SetGrade(_actorGrade);
    }

    string GetPrevAbility(PreviewAbilType _abil_type)
    {
        // The true-flag value, rounded, is shown as the base, and its difference from the
        // false-flag value is added in green. For example, 1234.6 and 1200.4 give 1200 with (+35).
        // A difference that rounds to 0 shows the base alone.
        var _status = LobbyActorSimulator.GetPrevAbility(_abil_type, false);
        var _status_bundle = Mathf.Round(LobbyActorSimulator.GetPrevAbility(_abil_type,true));
        var _val = Mathf.RoundToInt(_status - _status_bundle);

        if(_val != 0)
        {
            return string.Format("{0} <color=#D1FF00FF>(+{1})</color>", Helper_Account.ConvertGoodsNumber(Mathf.RoundToInt(_status_bundle)), Helper_Account.ConvertGoodsNumber(_val));
        }
        else
        {
            return Helper_Account.ConvertGoodsNumber(Mathf.RoundToInt(_status_bundle));
        }
    }

    bool IsSameGrade(GDS_Actor script)
    {
        // False for a null script.
        return (script != null && script.Grade == _actorGrade);
    }
}

/*
 * Holds the combat-start panel's blind objects and its two battle button groups. SetRepeatBattle
 * shows the repeat battle group in place of the normal one for four map types.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatStartGroup : MonoBehaviour
{
    public GameObject blindImage;
    public Text blindText;
    public GameObject repeatBattleGroup;
    public GameObject normalBattleGroup;

    // 반복 전투가 가능한 맵이면 반복 전투 그룹을 표시
    void SetRepeatBattle(GDE_MapType mapType)
    {
        switch (mapType)
        {
            case GDE_MapType.Scenario:
            case GDE_MapType.Daily:
            case GDE_MapType.SpecialDungeon:
            case GDE_MapType.AncientGodRaid:
                {
                    // Both groups must be assigned, or nothing changes. Map types other than the
                    // four listed leave both groups exactly as they were.
                    if (null != this.repeatBattleGroup
                        && null != this.normalBattleGroup)
                    {
                        UIMgr.SetActive(this.repeatBattleGroup, true);
                        UIMgr.SetActive(this.normalBattleGroup, false);
                    }
                }
                break;
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Combat timer display with one text for a non-Hexa battle and two for a Hexa expedition.
/// </summary>
public class CombatTimeUI : MonoBehaviour
{
    private const int           TIMER_TYPE_MAX_COUNT = 2;

    public Text[]               combatTimerText;    // Timer Text (None Hexa 전투는 1개/ Hexa 원정은 2개)
    public Text                 limitHourText;
    public Text                 shortestHourText;
    public GameObject           timerType1;         // Timer Type 1 (None Hexa / Hexa 원정)
    public GameObject           timerType2;         // Timer Type 2 (Hexa 원정)

    /// <summary>
    /// Both timer layouts are hidden before one is chosen.
    /// </summary>
    private void Clear()
    {
        UIMgr.SetActive(timerType1, false);
        UIMgr.SetActive(timerType2, false);
    }
}

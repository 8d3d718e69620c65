/*
 * Shows held runes against the account's maximum hero slot count. It is refreshed on enable and on
 * every rune change event.
 */
using UnityEngine;

public partial class LobbyUI_Rune : MonoBehaviour
{
    public UnityEngine.UI.Text txtHasRuneCount;

    void OnEnable()
    {
        RuneDataMgr.eventChangeRune += OnChangeRuneCount;
        // The handler is called once directly so the text is filled on enable.
        OnChangeRuneCount(RuneDataMgr.Instance.runeCount);
    }

    void OnDisable()
    {
        RuneDataMgr.eventChangeRune -= OnChangeRuneCount;
    }

    /// <summary>
    /// Shows the held rune count against the account's slots.
    /// </summary>
    void OnChangeRuneCount(int _rune_count)
    {
        if (null != txtHasRuneCount)
        {
            // The event argument is ignored and the count is read from the manager instead. For
            // example, 12 runes with 40 slots shows "12/40".
            txtHasRuneCount.text = RuneDataMgr.Instance.runeCount + "/" + AccountMgr.Instance.maxActorSlotCount;
        }
    }
}

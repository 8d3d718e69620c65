/*
 * Wraps a toggle for the profile hero: it sets and reads the toggle's state and interactability,
 * and passes a change request to ActorDataMgr.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class ActorProfileChange : MonoBehaviour
{
    public Toggle btnLcok;

    public void SetLeader(bool IsLock)
    {
        btnLcok.isOn = IsLock;
    }

    public void SetInteractable(bool IsInteractable)
    {
        btnLcok.interactable = IsInteractable;
    }

    public bool IsToggleOn()
    {
        return btnLcok.isOn;
    }

    /// <summary>
    /// Asks to make the hero the account's profile hero.
    /// </summary>
    public void TryChangeData(ulong _actor_serial)
    {
        ActorDataMgr.Instance.TryChangeProfileHero(_actor_serial);
    }
}

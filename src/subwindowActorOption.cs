using UnityEngine;
using UnityEngine.UI;

public partial class ActorLock : MonoBehaviour
{
    public Toggle btnLcok;

    public void SetLock(bool IsLock)
    {
        btnLcok.isOn = IsLock;
    }

    public bool IsToggleOn()
    {
        return btnLcok.isOn;
    }

    /// <summary>
    /// Asks to lock or unlock the hero as the toggle now stands.
    /// </summary>
    public void TryActorLock(ulong _actor_serial)
    {
        ActorDataMgr.Instance.TryHeroLock(_actor_serial, IsToggleOn());
    }
}

public partial class ActorOptionWindow : MonoBehaviour
{
    public ActorLock actorLock;
    public ActorProfileChange actorProfile;
    public Text profileText;

    public Color disableColor;
    public Color defaultColor;

    private ActorData _actorData = null;

    public void OpenWindow()
    {
        gameObject.SetActive(true);
        Init();
    }

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

    public void OnClick_Comfirm()
    {
        if (null != actorLock)
        {
            // A lock request is only sent when the toggle differs from the current lock state, so
            // toggling twice sends nothing.
            if ((actorLock.IsToggleOn() && !_actorData.IsLockActor) ||
                (!actorLock.IsToggleOn() && _actorData.IsLockActor))
            {
                actorLock.TryActorLock(_actorData.actorSerialID);
            }
        }

        if (null != actorProfile)
        {
            // A leader change is only sent when turning it on for an actor that is not already the
            // leader.
            if (actorProfile.IsToggleOn()&& !_actorData.IsTeamLeader)
            {
                actorProfile.TryChangeData(_actorData.actorSerialID);
            }
        }

        // The window stays open when CheckTeamLeader returns false.
        if (CheckTeamLeader())
        {
            CloseWindow();
        }
    }

    private void OnEnable()
    {
        // The escape handler is pushed on enable and popped on disable, so the back key closes
        // this popup only while it is visible.
        GameMgr.PushEscapeFunc(CloseWindow);
    }

    private void OnDisable()
    {
        GameMgr.PopEscapeFunc(CloseWindow);
    }

    /// <summary>
    /// Shows the selected hero's lock and profile state; the profile hero cannot be unset here.
    /// </summary>
    private void Init()
    {
        _actorData = ActorDataMgr.Instance.selectedActorData;
        if (null == _actorData)
        {
            return;
        }

        if (null != actorLock)
        {
            actorLock.SetLock(_actorData.IsLockActor);
        }

        if (null != actorProfile)
        {
            actorProfile.SetLeader(_actorData.IsTeamLeader);
            actorProfile.SetInteractable(!_actorData.IsTeamLeader);
        }

        if (null != profileText)
        {
            profileText.color = _actorData.IsTeamLeader ? disableColor : defaultColor;
        }
    }

    /// <summary>
    /// False (the window stays open) when the profile toggle was turned off on the profile hero: a
    /// profile hero is changed by making another hero the profile hero.
    /// </summary>
    private bool CheckTeamLeader()
    {
        if (null != actorProfile && _actorData.IsTeamLeader && !actorProfile.IsToggleOn())
        {
            actorProfile.SetLeader(true);
            return false;
        }

        return true;
    }
}

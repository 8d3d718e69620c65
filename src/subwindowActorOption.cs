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
}

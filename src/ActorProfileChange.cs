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
}

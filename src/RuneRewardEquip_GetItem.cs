/*
 * A panel shown or hidden by toggling its own GameObject.
 */
using UnityEngine;

public class RuneRewardEquip_GetItem : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}

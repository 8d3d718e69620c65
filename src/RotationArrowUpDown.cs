/*
 * Shows either the up or the down arrow object, and not both when both are set. The no-argument
 * overload flips based on whether the up arrow is showing, and does nothing without an up arrow.
 */
using UnityEngine;

public class RotationArrowUpDown : MonoBehaviour
{
    public GameObject upArrow;
    public GameObject downArrow;

    public void SetRotationArrow()
    {
        if (null != upArrow)
        {
            // Up showing gives false, so the down arrow shows next.
            SetRotationArrow(!upArrow.activeSelf);
        }
    }

    public void SetRotationArrow(bool _is_up)
    {
        if (null != upArrow)
        {
            upArrow.SetActive(_is_up);
        }

        if (null != downArrow)
        {
            downArrow.SetActive(!_is_up);
        }
    }
}

using UnityEngine;

/// <summary>
/// ExecuteInEditMode lets the shake be previewed in the editor.
/// </summary>
[ExecuteInEditMode]
public class ClearStarEffect : MonoBehaviour
{
    public RectTransform    ShakeTransform;
    [Range(0f, 10f)]
    public float            shakePower = 3.0f;

    void LateUpdate()
    {
        if (ShakeTransform != null && gameObject.activeSelf == true)
        {
            // Each frame adds a random offset of up to shakePower units, so the position drifts
            // instead of returning to its start.
            ShakeTransform.anchoredPosition += Random.insideUnitCircle * shakePower;
        }
    }
}

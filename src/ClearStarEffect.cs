/*
 * Shakes a RectTransform every frame, in edit mode too, by placing it at a random offset around
 * the position it had when shaking began. It puts the transform back when the component is
 * disabled or when another transform is assigned.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ClearStarEffect : MonoBehaviour
{
    public RectTransform    ShakeTransform;
    [Range(0f, 10f)]
    public float            shakePower = 3.0f;

    private RectTransform   originTransform;
    private Vector2         originPosition;

    void OnDisable()
    {
        if (originTransform != null)
            originTransform.anchoredPosition = originPosition;
        originTransform = null;
    }

    void LateUpdate()
    {
        if (ShakeTransform != null && gameObject.activeSelf == true)
        {
            // When the target changes, the old target is restored first, and then the new target's
            // current position becomes the centre.
            if (originTransform != ShakeTransform)
            {
                if (originTransform != null)
                    originTransform.anchoredPosition = originPosition;
                originTransform = ShakeTransform;
                originPosition = ShakeTransform.anchoredPosition;
            }
            // Each frame places the transform at a random offset of up to shakePower units
            // around its start position.
            ShakeTransform.anchoredPosition = originPosition + Random.insideUnitCircle * shakePower;
        }
    }
}

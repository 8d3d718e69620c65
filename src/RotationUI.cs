/*
 * Flips a two-sided card. The face that is showing turns to rotaionY, then the other face turns
 * back to 0, each half running as a coroutine of 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class RotationUI : MonoBehaviour {

    public RectTransform transformFront;
    public RectTransform transformBack;
    public float rotaionY = 90.0f;

    public void OnClickRotation()
    {
        // Reads the quaternion's y component, which is 0 when the front has no turn about Y.
        if (transformFront.rotation.y == 0.0f)
        {
            StartCoroutine(OnProcess_Rotation(this.transformFront, this.rotaionY));
        }
        else
        {
            StartCoroutine(OnProcess_Rotation(this.transformBack, this.rotaionY));
        }
    }

    IEnumerator OnProcess_Rotation(RectTransform _prev_transform, float _goal_rot_y)
    {
        const float ROT_DURATION = 0.2f;
        var factor = 0.0f;
        var rotY = 0.0f;

        while (factor < 1.0f)
        {
            factor += Time.deltaTime / ROT_DURATION;
            factor = ExtendMath.Clamp01(factor);
            // Each frame lerps from the current angle rather than the starting one, so the turn
            // slows as it nears the goal. At 60 fps, factor grows about 0.083 per frame, reaching
            // 1 after about 12 frames and landing exactly on the goal.
            rotY = ExtendMath.Lerp(_prev_transform.rotation.eulerAngles.y, _goal_rot_y, factor);
            _prev_transform.localRotation = Quaternion.Euler(0.0f, rotY, 0.0f);

            yield return null;
        }

        // Only a turn to 90 chains the second half; the turn back to 0 ends the flip.
        if(_goal_rot_y == 90.0f)
        {
            var nextTransform = (_prev_transform == transformBack) ? transformFront : transformBack;
            StartCoroutine(OnProcess_Rotation(nextTransform, 0.0f));
        }
    }
}

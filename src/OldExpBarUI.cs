/*
 * Sets two fill bars to where a value lies between a minimum and a maximum: one bar for the
 * current value and one for an earlier value.
 */
using UnityEngine;
using UnityEngine.UI;

public class OldExpBarUI : MonoBehaviour
{
    public Image curr_bar;
    public Image prev_bar;

    public void SetGauge(int _curr, int _min, int _max, int _prev = 0)
    {
        //  curr_bar 
        if (curr_bar != null)
        {
            int curr_exp = _curr - _min;
            int max_exp = _max - _min;

            // The local scale only serves as a temporary holder; the transform itself is not
            // changed.
            Vector3 scale = curr_bar.rectTransform.localScale;
            if (max_exp > 0)
            {
                // With curr 150, min 100 and max 300 the fill is 50/200 = 0.25; values outside the
                // range clamp to 0 or 1, and a range of zero or less shows an empty bar.
                float percent = Mathf.Clamp((float)curr_exp / (float)max_exp, 0f, 1f);
                scale.x = percent;
            }
            else
            {
                scale.x = 0f;
            }
            curr_bar.fillAmount = scale.x;
        }

        //  prev_bar 
        if (prev_bar != null)
        {
            // With the default prev of 0 and a positive min the result is negative, so it clamps
            // to an empty bar.
            int prev_exp = _prev - _min;
            int max_exp = _max - _min;

            Vector3 scale = prev_bar.rectTransform.localScale;
            if (max_exp > 0)
            {
                float percent = Mathf.Clamp((float)prev_exp / (float)max_exp, 0f, 1f);
                scale.x = percent;
            }
            else
            {
                scale.x = 0f;
            }
            prev_bar.fillAmount = scale.x;
        }
    }
}

/*
 * A fill bar with a number. Init clears it and stores the range, and SetCurValue sets the fill to
 * the value over the maximum and prints the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProcessBarUI : MonoBehaviour
{

    public Image TargetImage;
    public Text TargeText;

    private int _Min = 0;
    private int _Max = 0;


    void Clear()
    {
        if (null != TargeText)
        {
            TargeText.text = string.Empty;
        }



        if (null != TargetImage)
        {
            TargetImage.fillAmount = 0.0f;
        }
    }

    public void Init(int min, int max)
    {
        Clear();
        _Min = min;
        _Max = max;

    }

    public void SetCurValue(float _value)
    {
        if (null != TargetImage)
        {
            TargetImage.fillAmount = _value / _Max;
        }
        SetTextValue((int)_value);
    }

    void SetTextValue(int _value)
    {
        if (null != TargeText)
        {
            // The value is truncated and grouped in thousands: 12345.6 prints as 12,345.
            TargeText.text = _value.ToString("#,##0");
        }
    }





}

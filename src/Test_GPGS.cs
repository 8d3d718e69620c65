/*
 * Binds a slider so that its value sets the scene's ambient equator colour as a grey level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test_GPGS : MonoBehaviour {

    #region PUBLIC

    public Text AchiveIdText;           // 업적 아이디
    public Text AchivePoint;            // 업적 포인트
    public Slider _Slider;

    #endregion

    public void OnValueColorChange(float _fSingle)
    {
        // All four channels take the value, alpha included, so 0.5 gives (0.5, 0.5, 0.5, 0.5).
        RenderSettings.ambientEquatorColor = new Color(_fSingle, _fSingle, _fSingle, _fSingle);
    }

    #region NORMAL
    // Use this for initialization
    void Start()
    {
	    // If no slider is assigned, nothing is bound.
	    if (null != _Slider)
        {
            _Slider.onValueChanged.AddListener(delegate(float _value)
            {
                OnValueColorChange(_value);
            });

        }
    }
    #endregion
}

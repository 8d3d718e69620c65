/*
 * Drives a two-layer fill bar whose value text counts toward the newest value. Init and
 * SetCurValue set each Image's fillAmount to value over maximum. On a change, one layer jumps to
 * the new ratio at once while a coroutine eases the other layer from its current fill to the same
 * ratio. A drop therefore shows the back layer trailing, and a rise shows the front layer leading.
 * _startRatio, _goalRatio and _curProcess hold the single running animation, and StopProcess ends
 * it before another starts.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public class FillBarUI : MonoBehaviour {
    public Image backBarImage;
    public Image frontBarImage;
    /// <summary>
    /// Seconds one animation lasts; zero or less turns animation off, so the bars snap to their new
    /// fill.
    /// </summary>
    public float transTime = 0.5f;
    public Text curValueText;
    public Text curValueBestText;
    
    int _goalValue;
    float _motionTransSpeed;
    float _maxValue;
    float _curValue;
    float _startRatio;
    float _goalRatio;
    
    IEnumerator _curProcess;


    bool IsBest = false;
    bool IsScroeBest = false;       

    public void Init(int _cur_value, int _max_value) {
        if (0.0f < transTime) {
            // Progress per second: transTime 0.5 gives 2, so the factor reaches 1 after half a
            // second.
            _motionTransSpeed = 1.0f / transTime;

        } else {
            _motionTransSpeed = 0.0f;
        }

        _maxValue = _max_value;
        _curValue = _cur_value;
        _goalValue = _cur_value;
        // A maximum of zero or less would divide by zero, so both bars are shown empty instead.
        if (0.0f < _maxValue) {
            SetBarValue(backBarImage, _curValue, _maxValue);
            SetBarValue(frontBarImage, _curValue, _maxValue);

        } else {
            SetBarValue(backBarImage, 0.0f, 1.0f);
            SetBarValue(frontBarImage, 0.0f, 1.0f);
        }
        
        UpdateCurValueText(1.0f);
    }

    public void Clear() {
        StopProcess();

        SetBarValue(backBarImage, 0.0f, 1.0f);
        SetBarValue(frontBarImage, 0.0f, 1.0f);
    }

    /// <summary>
    /// IsBest is stored even when the value is unchanged, but the text is then not redrawn until a
    /// later change.
    /// </summary>
    public void SetCurValue(int _new_value, bool _IsBest = false) {
        IsBest = _IsBest;               
       
        if (_curValue != (float)_new_value) {            
            float _prev_value = _curValue;
            _curValue = _new_value;
            _goalValue = _new_value;

            if (_maxValue <= 0.0f) {
                SetBarValue(backBarImage, 0.0f, 1.0f);
                SetBarValue(frontBarImage, 0.0f, 1.0f);
                UpdateCurValueText(1.0f);

            } else {                
                // Ends any running animation first so two coroutines never write the shared ratios
                // at once.
                StopProcess();
                // On a drop the front layer takes the new ratio and the back layer eases down; on
                // a rise the back layer takes it and the front layer eases up.
                if (_curValue < _prev_value) {
                    ApplyValue(backBarImage, frontBarImage, this.OnProcessMotion(backBarImage));
                } else {
                    ApplyValue(frontBarImage, backBarImage, this.OnProcessMotion(frontBarImage));
                }
            }
        }
    }

    /// <summary>
    /// _goal gets the new ratio instantly; _start is animated by _process when a speed exists,
    /// otherwise it is set at once and the text is shown in full.
    /// </summary>
    void ApplyValue(Image _start, Image _goal, IEnumerator _process) {
        if (null != _goal) {
            SetBarValue(_goal, _curValue, _maxValue);
        }

        if (null != _start) {
            if ((0.0f < _motionTransSpeed) && (null != _process)) {
                // The ease starts from where the layer stands now, which may be partway through an
                // interrupted animation.
                _startRatio = _start.fillAmount;
                _goalRatio = _curValue / _maxValue;

                _curProcess = _process;
                StartCoroutine(_curProcess);

            } else {
                SetBarValue(_start, _curValue, _maxValue);
                UpdateCurValueText(1.0f);
            }

        } else {            
            UpdateCurValueText(1.0f);
        }
    }

    void StopProcess() {
        if (null != _curProcess) {
            StopCoroutine(_curProcess);
            _curProcess = null;
        }
    }

    void SetBarValue(Image _image, float _cur_value, float _max_value) {
        if (null != _image) {
            _image.fillAmount = _cur_value / _max_value;
        }
    }

    IEnumerator OnProcessMotion(Image _motion_target) {
        if (null != _motion_target) {
            float _factor = 0.0f;

            // At speed 2 and 60 frames per second each frame adds about 0.033; clamping makes the
            // last frame land on exactly 1, so the loop ends on the goal ratio.
            while (_factor < 1.0f) {
                _factor += (Time.deltaTime * _motionTransSpeed);
                _factor = ExtendMath.Clamp01(_factor);
                _motion_target.fillAmount = ExtendMath.EaseOutCirc(_startRatio, _goalRatio, _factor);
                
                // The text follows the raw factor, not the eased fill: a goal of 200 at factor 0.5
                // shows 100, so it counts up from zero rather than from the previous value.
                UpdateCurValueText(_factor);

                yield return null;
            }
        }

        // Cleared so StopProcess has nothing to stop once the motion has finished.
        _curProcess = null;
    }

    void UpdateCurValueText(float _ratio) {
        // Both texts are hidden first, so only the one matching IsBest ends up visible.
        if (null != curValueBestText) {
            curValueBestText.gameObject.SetActive(false);
        }
        
        if (null != curValueText) {
            curValueText.gameObject.SetActive(false);
        }

        if (IsBest) {
            int _value = (int)(_goalValue * _ratio);

            if (null != curValueBestText) {
                curValueBestText.gameObject.SetActive(true);

                curValueBestText.text = Helper_Account.ConvertGoodsNumber(_value);
                // Rich text is turned on only when the formatted number carries a color tag.
                if (curValueBestText.text.Contains("color")) {
                    curValueBestText.supportRichText = true;
                } else {
                    curValueBestText.supportRichText = false;
                }     
            }
        } else {
            if (null != curValueText) {
                curValueText.gameObject.SetActive(true);

                curValueText.text = Helper_Account.ConvertGoodsNumber((int)(_goalValue * _ratio));
                if (curValueText.text.Contains("color")) {
                    curValueText.supportRichText = true;
                } else {
                    curValueText.supportRichText = false;
                }
            }
        }
    }
}

/*
 * Shows the energy stock as a ball that fills once per skill cost, plus a count of usable skills,
 * and eases changes with coroutines. Init stores the cost and forces an empty display. SetEnergy
 * turns a raw value into two things: a fill ratio that goes to BattleEnergyBallRenderer, and a
 * whole skill count that picks the text colour, the ball colour and how many skill-ball objects
 * are active. A separate gauge path maps a 0 to 100 value to a fill amount and a light angle,
 * which a per-frame coroutine eases toward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 에너지 구와 사용 가능한 스킬 수를 표시한다.
/// </summary>
public class BattleEnergyBallUI : MonoBehaviour
{
    public BattleEnergyBallRenderer energyBallRenderer;
    public RectTransform energyBallMask;
    public UnityEngine.UI.Text usableSkillCountText;
    public Color[] skillCountColorList;
    public UnityEngine.UI.Image SpecialGuage;
    public UnityEngine.UI.Image SpecialGuage_Back;
    public RectTransform SpecialGuage_Light;
    public RectTransform SpecialGuage_Effect;
    public RectTransform SpecialGauge_Light2;
    /// <summary>
    /// Skill-ball objects in slot order; if it is still empty when SetActiveSkillBall first needs
    /// it, it is filled from the scene.
    /// </summary>
    public List<GameObject> ActiveBallObj = new List<GameObject>();

    float _curValue;
    int _usableSkillCount;
    /// <summary>
    /// Energy needed per usable skill; it divides both the fill ratio and the skill count, and both
    /// stay zero while it is not positive.
    /// </summary>
    float _costValue = 1.0f;
    /// <summary>
    /// Fill ratio last sent to the renderer; each new tween starts from here, so an interrupted
    /// tween continues from what is on screen.
    /// </summary>
    float _curBallRatio;
    Color _curBallColor = Color.white;

    /// <summary>
    /// Running tweens, kept so that a new change can stop the old one before starting its own.
    /// </summary>
    IEnumerator _processEnergyValue;
    IEnumerator _processEnergyColor;

    public void Init(float _min_value, float _max_value, float _cost_value)
    {
        _costValue = _cost_value;
        // A non-positive cost is only reported, in debug builds, and is still stored, so SetEnergy
        // then shows an empty ball and a count of zero.
        if (_costValue <= 0.0f)
        {
            if (Debug.isDebugBuild)
                Debug.LogError("invalid costValue");
        }

        //초기화시 스킬 게이지 전부 비활성화
        for (int i = 0; i < ActiveBallObj.Count; i++)
        {
            UIMgr.SetActive(ActiveBallObj[i], false);
        }

        // Forced so the display is redrawn even when the stored value is already 0.
        SetEnergy(0.0f, true);
    }

    /// <summary>
    /// Fills ActiveBallObj from the children of "Cover" under "Img_ListBg" only when the inspector
    /// list is empty; without those objects the list stays as it is.
    /// </summary>
    void InitActiveBall() //보유하고있는 EnergyBall 얻어오기
    {
        GameObject listBg = GameObject.Find("Img_ListBg");
        Transform cover = (null != listBg) ? listBg.transform.FindChild("Cover") : null;
        if (null != cover && cover.childCount > 0 && ActiveBallObj.Count == 0)
        {
            for (int i = 0; i < cover.childCount; i++)
            {
                ActiveBallObj.Add(cover.GetChild(i).gameObject);
            }
        }
    }

    public void SetEnergy(float _cur_value, bool _force = false)
    {
        // Unforced calls with an unchanged value do nothing, so repeated updates start no new
        // tweens.
        if (_force || _curValue != _cur_value)
        {
            _curValue = _cur_value;

            // energy ratio
            float cur_ratio = 0.0f;
            if (_costValue > 0.0f)
            {
                cur_ratio = _curValue / _costValue;
                // Wraps the ratio into the current ball while keeping exact multiples full: with
                // cost 10, value 25 gives 2.5 - 2 = 0.5; value 20 gives 2.0 - (int)1.99 = 1.0
                // rather than 0; value 0 gives (int)(-0.01) = 0, so 0.
                cur_ratio -= (int)(cur_ratio - 0.01f);
                cur_ratio = ExtendMath.Clamp01(cur_ratio);
            }

            if (_force)
            {
                SetEnergyValue(cur_ratio);
            }
            else
            {
                if (null != _processEnergyValue)
                {
                    StopCoroutine(_processEnergyValue);
                    _processEnergyValue = null;
                }

                // Tweens from the ratio currently shown, not from the previous target.
                _processEnergyValue = OnProcess_EnergyValue(_curBallRatio, cur_ratio);
                StartCoroutine(_processEnergyValue);
            }

            UpdateSkillCount(_force);
        }
    }

    void Start()
    {
        if (null != energyBallRenderer && null != energyBallMask)
        {
            energyBallRenderer.gameObject.SetActive(true);
            energyBallMask.gameObject.SetActive(true);
        }
    }

    int GetUsableSkillCount()
    {
        if (_costValue > 0.0f)
        {
            // Truncates toward zero: value 25 with cost 10 gives 2 skills.
            return (int)(_curValue / _costValue);
        }

        return 0;
    }

    void UpdateSkillCount(bool _force)
    {
        int cur_skill_count = GetUsableSkillCount();
        // Colour and skill-ball updates run only when the whole count changes, or on a forced
        // call.
        if (_force || cur_skill_count != _usableSkillCount)
        {
            _usableSkillCount = cur_skill_count;

            // color
            Color c = GetEnegyBallColor(_usableSkillCount);
            if (null != usableSkillCountText)
            {
                usableSkillCountText.color = c;
                usableSkillCountText.text = _usableSkillCount.ToString();
            }

            if (_force)
            {
                // A forced update applies the colour at once, with no tween.
                _curBallColor = c;
                SetEnergyBallColor(_curBallColor);
            }
            else
            {
                if (null != _processEnergyColor)
                {
                    StopCoroutine(_processEnergyColor);
                    _processEnergyColor = null;
                }

                _processEnergyColor = OnProcess_EnergyColor(c);
                StartCoroutine(_processEnergyColor);
            }

            SetActiveSkillBall(_usableSkillCount);
        }
    }

    void SetActiveSkillBall(int _curSKillCount)
    {
        if (ActiveBallObj.Count <= 0)
        {
            InitActiveBall();
        }

        try
        {


            if (_curSKillCount < ActiveBallObj.Count)
            {
                // A count below the list size with that slot still active means the count has
                // dropped, so that slot and every higher slot are hidden.
                if (ActiveBallObj[_curSKillCount].activeSelf)
                {
                    for (int i = _curSKillCount; i < ActiveBallObj.Count; i++)
                    {
                        UIMgr.SetActive(ActiveBallObj[i], false);
                    }
                    return;
                }
                else
                {
                    // A count of zero with slot 0 already off needs no change.
                    if (_curSKillCount == 0)
                    {
                        return;
                    }

                    // Rising count: slots below the count are switched on, and slots at or above
                    // it keep whatever state they had; with 5 balls and count 2, balls 0 and 1 go
                    // on.
                    for (int i = 0; i < _curSKillCount; i++)
                    {
                        UIMgr.SetActive(ActiveBallObj[i], true);
                    }

                    return;
                }
            }

            // Only reached when the count is at least the number of balls: every ball is on.
            for (int i = 0; i < ActiveBallObj.Count; i++)
            {
                UIMgr.SetActive(ActiveBallObj[i], true);
            }
        }
        catch (System.Exception e)
        {
            // Any exception from the toggles is swallowed and logged only in debug builds.
            if (Debug.isDebugBuild)
                Debug.Log(e);
        }
    }

    void SetEnergyValue(float _ratio)
    {
        _curBallRatio = _ratio;

        if (null != energyBallRenderer)
        {
            energyBallRenderer.SetEnergyValue(_curBallRatio);
        }
    }

    void SetEnergyBallColor(Color _color)
    {
        if (null != energyBallRenderer)
        {
            energyBallRenderer.SetEnergyColor(_color);
        }
    }

    Color GetEnegyBallColor(int _index)
    {
        if (null != skillCountColorList)
        {
            // A null list, or an index outside it (such as a count above the last colour), falls
            // back to white.
            if (_index >= 0 && _index < skillCountColorList.Length)
            {
                return skillCountColorList[_index];
            }
        }

        return Color.white;
    }

    IEnumerator OnProcess_EnergyValue(float _start_value, float _goal_value)
    {
        float t = 0.0f;
        float end = 1.0f;
        float cur = _start_value;
        while (t < end)
        {
            // t reaches 1 after about 0.25 seconds of scaled time, so the tween does not advance
            // while Time.timeScale is 0.
            t += Time.deltaTime * 4.0f; // 0.25초 동안
            cur = Mathf.Lerp(_start_value, _goal_value, t);

            SetEnergyValue(cur);
            yield return null;
        }

        SetEnergyValue(_goal_value);
    }

    IEnumerator OnProcess_EnergyColor(Color _goal_color)
    {
        float t = 0.0f;
        float end = 1.0f;
        // cur starts at the goal, so the first Lerp returns the goal colour and the loop ends
        // after one frame.
        Color cur = _goal_color;
        do
        {
            t += Time.deltaTime;
            cur = Color.Lerp(cur, _goal_color, t);

            SetEnergyBallColor(cur);
            yield return null;

        } while (Mathf.Abs(_goal_color.r - cur.r) > 0.0f || Mathf.Abs(_goal_color.g - cur.g) > 0.0f
            || Mathf.Abs(_goal_color.b - cur.b) > 0.0f || Mathf.Abs(_goal_color.a - cur.a) > 0.0f);

        SetEnergyBallColor(_goal_color);
    }

    void SpecialEnergyCharge(int value)
    {
        // Values above 100 are capped; values below 0 are not, and the angle clamp then holds the
        // light at its 57-degree end.
        if (value >= 100)
            value = 100;

        FillAmountValue = value / 100f;
        // Maps the fill to a light angle: 50 gives fill 0.5, and 180 * 0.5 + 57 = 147, so
        // rotationZ = 213; 0 gives 303 and 100 gives 123.
        rotationZ = 360f - Mathf.Clamp(180 * FillAmountValue + 57f, 57f, 237f);
    }

    /// <summary>
    /// Target fill and light angle, set by SpecialEnergyCharge and eased toward by
    /// IE_SpecialCharge.
    /// </summary>
    float FillAmountValue;

    private bool IsGameProcess;
    float rotationZ;
    /// <summary>
    /// Runs once per frame while IsGameProcess is true.
    /// </summary>
    IEnumerator IE_SpecialCharge()
    {
        while (IsGameProcess)
        {
            if (null != SpecialGuage_Back)
                SpecialGuage_Back.fillAmount = Mathf.Lerp(SpecialGuage_Back.fillAmount, FillAmountValue, 0.99f);

            SpecialGuage.fillAmount = Mathf.Lerp(SpecialGuage.fillAmount, FillAmountValue, Time.deltaTime / 0.5f);

            if (null != SpecialGuage_Light)
                SpecialGuage_Light.eulerAngles = new Vector3(0f, 0f, Mathf.Lerp(SpecialGuage_Light.eulerAngles.z, rotationZ, Time.deltaTime / 0.5f));

            bool isOn = false;
            // The edge effects switch on only once the eased front gauge reaches 0.99.
            if (SpecialGuage.fillAmount >= 0.99f)
                isOn = true;

            if (null != SpecialGuage_Effect)
                SpecialGuage_Effect.gameObject.SetActive(isOn);

            if (null != SpecialGauge_Light2)
                SpecialGauge_Light2.gameObject.SetActive(isOn);

            yield return null;
        }
    }
}

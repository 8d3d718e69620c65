/*
 * Plays a gold reward as an animated coin box. Init loads the box model, prepares a hidden gold
 * text and starts the RewardObject steps with the Gold reward type. While the box spins in, it
 * turns from -360 to 0 degrees, moves and scales with an EaseOutBack curve, and plays the matching
 * animation state at each step change. At the Open step the open effect appears at once, while the
 * coin effect and the rising gold text wait 1.8 seconds. Release destroys both effects and the
 * model and stops a pending coin coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RewardObject_Gold : RewardObject
{
    private const float START_ROT_DEGREE = -360f;
    private const float GOAL_ROT_DEGREE = 0f;

    private const string COIN_MODEL_NAME = "itembox";
    private const string ANI_STATE_IDLE = "IDLE";
    private const string ANI_STATE_ACTION = "ACTION";
    private const string ANI_STATE_SPAWN = "SPAWN";
    private const string ANI_STATE_MOVE = "MOVE";

    private const string OPEN_EFFECT_NAME = "money_box_loop";
    /// <summary>
    /// Delay after Open before the coin effect spawns and the gold text shows.
    /// </summary>
    private const float OPEN_EFFECT_DELAY_TIME = 1.8f;

    private const string COIN_EFFECT_NAME = "coin_01";

    public Transform modelPosition;
    public Transform effectPosition;
    public Text goldText;

    private GameObject _modelTarget = null;
    private Transform _modelTransform = null;
    private Animation _anim = null;

    private FXEffect _openEffect = null;

    /// <summary>
    /// Handle of the pending coin coroutine, kept so it can be stopped before the effect spawns.
    /// </summary>
    private IEnumerator _processCreateCoinEffect = null;
    private FXEffect _coinEffect = null;

    /// <summary>
    /// The text's anchored position, captured in Awake, is the start point of every rise.
    /// </summary>
    private Vector2 _textUIStartPos;

    public void Init(int _gold, Vector3 _start_pos)
    {
        LoadModel();
        InitGoldText(_gold);
        StartStep(_start_pos, GDE_RewardType.Gold);
    }
    protected override float GetStartScale()
    {
        return 0.3f;
    }
    protected override float GetGoalScale()
    {
        return 1.2f;
    }
    protected override float GetZoomTransTime()
    {
        return 1f;
    }
    protected override float GetObjectGoalOffsetY()
    {
        return -2f;
    }

    protected override void Awake_Object()
    {
        if (null != goldText)
        {
            var _rect_trans = goldText.GetComponent<RectTransform>();
            _textUIStartPos = _rect_trans.anchoredPosition;
        }
    }
    protected override void OnEnable_Object()
    {
    }
    protected override void Release_Object()
    {
        UnloadOpenEffect();
        UnloadCoinEffect();
        UnloadModel();
    }

    protected override void UpdateGenMovement(float _factor)
    {
        if (null != _modelTransform)
        {
            // A linear spin of one full turn ending at 0 degrees; for example, a factor of 0.5
            // gives -180.
            float rot_degree = ExtendMath.Lerp(START_ROT_DEGREE, GOAL_ROT_DEGREE, _factor);
            _modelTransform.localRotation = Quaternion.Euler(0, rot_degree, 0);
        }
    }
    protected override Vector3 GetPosition_MoveState(Vector3 _start_pos, Vector3 _goal_pos, float _factor)
    {
        // Position uses EaseOutBack as a 0 to 1 fraction for the lerp, while scale applies the
        // same ease directly between the start and goal scale.
        return ExtendMath.Lerp(_start_pos, _goal_pos, ExtendMath.EaseOutBack(0f, 1f, _factor));
    }
    protected override Vector3 GetScale_MoveState(float _start_scale, float _goal_scale, float _factor)
    {
        float target_scale = ExtendMath.EaseOutBack(_start_scale, _goal_scale, _factor);
        return new Vector3(target_scale, target_scale, target_scale);
    }
    protected override void OnChangedStep(RewardObjectStep _cur_step)
    {
        switch (_cur_step)
        {
            case RewardObjectStep.Idle:
                PlayAnimation(ANI_STATE_IDLE);
                break;
            case RewardObjectStep.Move:
                PlayAnimation(ANI_STATE_MOVE);
                break;
            // Open starts four actions at once. The coin effect and the text wait inside their
            // coroutines.
            case RewardObjectStep.Open:
                PlayAnimation(ANI_STATE_ACTION);
                LoadOpenEffect();
                StartCoinEffectProcess();
                StartUIProcess();
                break;
        }
    }

    private void InitGoldText(int _gold)
    {
        if(null != goldText)
        {
            // Puts the text's canvas at the model's distance from the camera director, measured
            // between local positions.
            Canvas _parent_canvas = goldText.GetComponentInParent<Canvas>();
            if( (null != _parent_canvas) && (null != modelPosition) && (null != cameraDirector) )
            {
                Vector3 dist_vec = modelPosition.localPosition - cameraDirector.transform.localPosition;
                _parent_canvas.planeDistance = dist_vec.magnitude;
            }

            // Rich text is enabled only when the converted amount contains "color", so any such
            // markup is parsed only then.
            goldText.text = "+ " + Helper_Account.ConvertGoodsNumber(_gold);
            if(goldText.text.Contains("color"))
            {
                goldText.supportRichText = true;
            }
            else
            {
                goldText.supportRichText = false;
            }
            // The text stays hidden until OnProcess_GoldText shows it.
            goldText.enabled = false;
        }
    }

    private void StartUIProcess()
    {
        if (null != goldText)
        {
            StartCoroutine(OnProcess_GoldText());
        }
    }

    private IEnumerator OnProcess_GoldText()
    {
        // After the delay, the text rises 120 units in Y. The factor gains each frame's deltaTime
        // and is clamped to 1, so the rise takes about one second, or roughly 60 frames at 60 fps,
        // and ends exactly at the goal.
        yield return new WaitForSeconds(OPEN_EFFECT_DELAY_TIME);
        goldText.enabled = true;

        RectTransform _rect_transform = goldText.rectTransform;
        Vector2 _start_pos = _textUIStartPos;
        Vector2 _goal_pos = _start_pos;
        _goal_pos.y = _goal_pos.y + 120;
        float _factor = 0;

        while(_factor < 1f)
        {
            _factor = _factor + Time.deltaTime;
            _factor = ExtendMath.Clamp01(_factor);
            _rect_transform.anchoredPosition = Vector2.Lerp(_start_pos, _goal_pos, _factor);
            yield return null;
        }
    }

    private void StartCoinEffectProcess()
    {
        // Stored so that UnloadCoinEffect can stop it if release comes before the delay ends.
        _processCreateCoinEffect = OnProcess_CreateCoinEffect();
        StartCoroutine(_processCreateCoinEffect);
    }

    private void StopCoinEffectProcess()
    {
        if (null != _processCreateCoinEffect)
        {
            StopCoroutine(_processCreateCoinEffect);
            _processCreateCoinEffect = null;
        }
    }

    private IEnumerator OnProcess_CreateCoinEffect()
    {
        yield return new WaitForSeconds(OPEN_EFFECT_DELAY_TIME);
        LoadCoinEffect();
        _processCreateCoinEffect = null;
    }

    /// <summary>
    /// Restarts the state from time 0 with full weight and the given speed, then crossfades to it
    /// over 0.2 seconds. A missing Animation or state only logs, and only in debug builds.
    /// </summary>
    private void PlayAnimation(string _state_name, float _speed = 1f)
    {
        if (null != _anim)
        {
            AnimationState _animation_state = _anim[_state_name];
            if (null != _animation_state)
            {
                _animation_state.enabled = true;
                _animation_state.weight = 1f;
                _animation_state.speed = _speed;
                _animation_state.blendMode = AnimationBlendMode.Blend;
                _animation_state.normalizedTime = 0f;
                _anim.CrossFade(_state_name, 0.2f);
            }
            else if(Debug.isDebugBuild)
            {
                Debug.LogError("not found animationClip=" + _state_name);
            }
        }
        else if(Debug.isDebugBuild)
        {
            Debug.LogError("not found animation. state=" + _state_name);
        }
    }

    /// <summary>
    /// The coin box model (ModelETC bundle) under the model position, with its animation.
    /// </summary>
    private void LoadModel()
    {
        // Any earlier box is destroyed first, so only one model exists. If the load fails, the
        // fields stay null and later rotation and animation calls skip or log.
        UnloadModel();

        _modelTarget = AssetBundleManager.LoadAsGameObject(AssetBundlePath.MODEL_ETC + "/" + COIN_MODEL_NAME);
        if (null == _modelTarget)
            return;

        _modelTransform = _modelTarget.transform;
        // Parented without keeping its world position, then placed at the anchor's origin.
        _modelTransform.SetParent(modelPosition, false);
        _modelTransform.localPosition = Vector3.zero;
        _anim = _modelTarget.GetComponent<Animation>();
    }

    private void UnloadModel()
    {
        if (null != _modelTarget)
        {
            Destroy(_modelTarget);
        }
        _modelTarget = null;
        _modelTransform = null;
        _anim = null;
    }

    /// <summary>
    /// An effect of the Effects bundle under the effect position.
    /// </summary>
    private FXEffect LoadEffect(string _effect_name)
    {
        GameObject effect_obj = AssetBundleManager.LoadAsGameObject(AssetBundlePath.EFFECT + "/" + _effect_name);
        if (null == effect_obj)
            return null;

        // Parented under effectPosition and activated. The method returns null when the asset
        // fails to load, and GetComponent gives null when the object has no FXEffect.
        effect_obj.transform.SetParent(effectPosition, false);
        effect_obj.SetActive(true);
        return effect_obj.GetComponent<FXEffect>();
    }

    private void LoadOpenEffect()
    {
        // Destroys an earlier open effect, so repeated Open steps keep only one.
        UnloadOpenEffect();
        _openEffect = LoadEffect(OPEN_EFFECT_NAME);
    }

    private void UnloadOpenEffect()
    {
        if (null != _openEffect)
        {
            Destroy(_openEffect.gameObject);
            _openEffect = null;
        }
    }

    private void LoadCoinEffect()
    {
        UnloadCoinEffect();
        _coinEffect = LoadEffect(COIN_EFFECT_NAME);
    }

    /// <summary>
    /// Also stops the pending coin coroutine, so a release before the delay spawns no coin effect.
    /// </summary>
    private void UnloadCoinEffect()
    {
        StopCoinEffectProcess();
        if (null != _coinEffect)
        {
            Destroy(_coinEffect.gameObject);
            _coinEffect = null;
        }
    }
}

/*
 * Plays an item or stamina reward as an animated box with a reward slot UI. Init_Stamina loads the
 * box, sets the slot's stamina image while keeping it hidden, and starts the RewardObject steps
 * with the Item reward type. The box spins one turn to 0 degrees and requests its SPAWN animation
 * early in the spin, then plays IDLE, MOVE and ACTION as the steps change. At Open, the slot
 * appears after 1.8 seconds and rises 120 units. Release destroys the open effect and the model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class RewardObject_Item : RewardObject
{
    private const float START_ROT_DEGREE = -360f;
    private const float GOAL_ROT_DEGREE = 0f;

    private const string MODEL_NAME = "itembox";
    private const string ANI_STATE_IDLE = "IDLE";
    private const string ANI_STATE_ACTION = "ACTION";
    private const string ANI_STATE_SPAWN = "SPAWN";
    private const string ANI_STATE_MOVE = "MOVE";

    private const string OPEN_EFFECT_NAME = "money_box_loop";
    /// <summary>
    /// Delay after Open before the reward slot appears.
    /// </summary>
    private const float OPEN_EFFECT_DELAY_TIME = 1.8f;

    public Transform modelPosition;
    public Transform effectPosition;
    public RewardItem rewardItem;

    private GameObject _modelTarget = null;
    private Transform _modelTransform = null;
    private Animation _anim = null;

    private FXEffect _openEffect = null;

    /// <summary>
    /// The slot's RectTransform and anchored position, cached in Awake. Every rise starts from this
    /// position.
    /// </summary>
    private RectTransform _rectTransform;
    private Vector2 _slotUIStartPos;

    public void Init_Stamina(int _stamina, Vector3 _start_pos)
    {
        // Without rewardItem no model is loaded and no slot is prepared, but the steps still
        // start.
        if(null != rewardItem)
        {
            LoadModel(0);
            rewardItem.gameObject.SetActive(false);
            rewardItem.SetRewardImage(GDE_RewardType.Stamina, _stamina);
        }
        StartStep(_start_pos, GDE_RewardType.Item);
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
        if(null != rewardItem)
        {
            _rectTransform = rewardItem.GetComponent<RectTransform>();
            _slotUIStartPos = _rectTransform.anchoredPosition;
        }
    }
    protected override void OnEnable_Object()
    {
    }
    protected override void Release_Object()
    {
        UnloadOpenEffect();
        UnloadModel();
    }

    protected override void UpdateGenMovement(float _factor)
    {
        if (null != _modelTransform)
        {
            float rot_degree = ExtendMath.Lerp(START_ROT_DEGREE, GOAL_ROT_DEGREE, _factor);
            _modelTransform.localRotation = Quaternion.Euler(0, rot_degree, 0);
        }

        // SPAWN is requested on every update while the factor is 0.4 or less, which is the first
        // 40 percent of the spin.
        if(null != _anim)
        {
            if (_factor <= 0.4f)
            {
                PlayAnimation(ANI_STATE_SPAWN);
            }
        }
    }
    protected override Vector3 GetPosition_MoveState(Vector3 _start_pos, Vector3 _goal_pos, float _factor)
    {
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
            case RewardObjectStep.Open:
                PlayAnimation(ANI_STATE_ACTION);
                StartUIProcess();
                break;
        }
    }

    /// <summary>
    /// The earlier effect is destroyed and its field cleared before the delayed coroutine runs, so
    /// the coroutine normally finds no effect and loads a new one.
    /// </summary>
    private void LoadOpenEffect()
    {
        UnloadOpenEffect();

        StartCoroutine(OnProcess_OpenEffect());
    }

    private IEnumerator OnProcess_OpenEffect()
    {
        // The effect starts 0.2 seconds before the slot appears at 1.8 seconds.
        yield return new WaitForSeconds(OPEN_EFFECT_DELAY_TIME - 0.2f);

        // Loads and scales a new effect when none exists. Otherwise it only reactivates the
        // existing one.
        if (null == _openEffect)
        {
            _openEffect = LoadEffect(OPEN_EFFECT_NAME);
            if (null != _openEffect)
            {
                // The effect is scaled four times, so it draws at the size of the reward slot.
                _openEffect.transform.localScale = new Vector3(4f, 4f, 4f);
            }
        }
        else
        {
            _openEffect.gameObject.SetActive(true); 
        }
    }

    private void StartUIProcess()
    {
        if(null != rewardItem)
        {
            StartCoroutine(OnProcess_RewardSlotUI());
        }
    }
    private IEnumerator OnProcess_RewardSlotUI()
    {
        // After the delay the slot shows, and its anchored Y rises by 120 over about one second of
        // frames. The factor is clamped to 1, so the slot ends exactly at the goal.
        yield return new WaitForSeconds(OPEN_EFFECT_DELAY_TIME);
        rewardItem.gameObject.SetActive(true);

        Vector2 _start_pos = _slotUIStartPos;
        Vector2 _goal_pos = _start_pos;
        _goal_pos.y = _goal_pos.y + 120;
        float _factor = 0;


        while (_factor < 1f)
        {
            _factor = _factor + Time.deltaTime;
            _factor = ExtendMath.Clamp01(_factor);
            _rectTransform.anchoredPosition = Vector2.Lerp(_start_pos, _goal_pos, _factor);
            yield return null;
        }
    }

    /// <summary>
    /// Restarts the state from time 0 at full weight, then crossfades to it over 0.2 seconds.
    /// Missing parts only log in debug builds.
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
            else if (Debug.isDebugBuild)
            {
                Debug.LogError("not found animationClip=" + _state_name);
            }
        }
        else if (Debug.isDebugBuild)
        {
            Debug.LogError("not found animation. state=" + _state_name);
        }
    }

    /// <summary>
    /// The item box model (ModelETC bundle) under the model position, with its animation.
    /// </summary>
    private void LoadModel(int _model_index)
    {
        // Destroys any earlier box first. If the load fails, the fields stay null and later
        // animation calls only log.
        UnloadModel();

        _modelTarget = AssetBundleManager.LoadAsGameObject(AssetBundlePath.MODEL_ETC + "/" + MODEL_NAME);
        if (null == _modelTarget)
            return;

        _modelTransform = _modelTarget.transform;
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
        // Returns null when the asset fails to load. Otherwise the effect is parented under
        // effectPosition and activated.
        GameObject effect_obj = AssetBundleManager.LoadAsGameObject(AssetBundlePath.EFFECT + "/" + _effect_name);
        if (null == effect_obj)
            return null;

        effect_obj.transform.SetParent(effectPosition, false);
        effect_obj.SetActive(true);
        return effect_obj.GetComponent<FXEffect>();
    }

    /// <summary>
    /// Destroys the effect object and clears the field, so a second call does nothing.
    /// </summary>
    private void UnloadOpenEffect()
    {
        if (null != _openEffect)
        {
            Destroy(_openEffect.gameObject);
            _openEffect = null;
        }
    }
}

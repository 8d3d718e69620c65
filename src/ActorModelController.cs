using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class ActorAnimationComponent : MonoBehaviour
{
    public string BundleName;
    public AnimationClip[] animationClips;
}

[DisallowMultipleComponent]
public class ActorSkinnedMeshRendererComponent : MonoBehaviour
{
    public SkinnedMeshRenderer[] skinnedMeshRenderers;
}

[DisallowMultipleComponent]
public class ActorBoneComponent : MonoBehaviour
{
    public Transform[] bones;
}

public partial class ActorModelController : MonoBehaviour
{
    private const string KEYWARD_STRUCK_SWITCH = "_IS_ACTOR_STRUCK";
    private const string PROPERTY_STRUCK_COLOR = "_StruckColor";
    private const string KEYWARD_AMBIENT_SWITCH = "_IS_ACTOR_AMBIENT";
    private const string KEYWARD_ASH_SWITCH = "_IS_ACTOR_ASH";
    private const string PROPERTY_ASH_VALUE = "_AshVal";

    private const string SHADER_ACTOR_DEFAULT = "M3/Actor";
    private const string SHADER_ACTOR_OUTLINE = "Hidden/M3_ActorOutline";
    private const string SHADER_ACTOR_HIGHLIGHT = "Hidden/M3_ActorHighlight";

    [HideInInspector]
    public float hpbarHeightOffset = 0;
    public Vector3 defaultPivotOffset;
    public Vector3 defaultPivotRotateOffset;

    private Transform _transform = null;

    private ActorShadow _actorShadow = null;
    private ActorPositionColor _actorPositionColor = null;
    private ActorPostionExploreColor _actorExplorePositionColor = null;
    private ActorSkinnedMeshRendererComponent _rendererComponent = null;


    private static int PROPERTYID_STRUCK_COLOR = 0;
    private static int PROPERTYID_ASH_VALUE = 0;

    private static bool _Initialized_ShaderProperty = false;
    private static bool _isSupport_HighlightShader = false;
    private static Shader _actorDefaultShader = null;
    private static Shader _actorOutlineShader = null;
    private static Shader _actorHighlightShader = null;

    private ModelHighlightType _modelHighlightType = ModelHighlightType.None;

    public float modelRadius { get { return _modelRadius; } }
    public float modelHeight { get { return _height; } }

    public Transform modelTransform { get { return _transform; } }

    public float modelscale { get { return _transform.localScale.z; } }
    public void InitModelSize()
    {
        BoxCollider boxCollider = GetComponent<BoxCollider>();
        if (null != boxCollider)
        {
            // The box is made a trigger so it is used for sizing and queries without physical
            // collisions.
            boxCollider.isTrigger = true;
            Vector3 boxSize = boxCollider.size;
            Vector3 modelscale = this._transform.localScale;
            // The radius is the average of the scaled footprint sides; a 2x1 box at scale 1 gives
            // (2+1)*0.5 = 1.5.
            _modelRadius = (boxSize.x * modelscale.x + boxSize.z * modelscale.z) * 0.5f;
            _height = boxSize.y * (this._transform.localScale.y);
        }
    }

    private float _modelRadius = 1.0f;
    private float _height = 1.0f;
    private readonly Dictionary<BONE_TYPE, Transform> _boneDic = new Dictionary<BONE_TYPE, Transform>();
    private readonly List<Material> _materialList = new List<Material>();
    private List<BillboardLookAt> _BillboardLookAtList = new List<BillboardLookAt>();

    public void Release()
    {
        eventAnimSync = null;

        ReleaseActorShadow();
        ReleaseActorPositionColor();
        ReleaseExplorePositionColor();
    }

    /// <summary>
    /// The shader is swapped only when the type changes, so repeat calls with the same type cost
    /// nothing.
    /// </summary>
    public void SetModelHighlight(ModelHighlightType _type)
    {
        if (_isSupport_HighlightShader == true)
        {
           if (this._modelHighlightType != _type)
           {
               this._modelHighlightType = _type;

               Shader shader_to_set = null;
               switch (this._modelHighlightType)
               {
                   case ModelHighlightType.Outline:
                       shader_to_set = _actorOutlineShader;
                       break;
                   case ModelHighlightType.Light:
                       shader_to_set = _actorHighlightShader;
                       break;
                   default:
                       // Any type other than Outline or Light, including None, restores the
                       // default actor shader.
                       shader_to_set = _actorDefaultShader;
                       break;
               }


               for (int index = 0, count = this._materialList.Count; index < count; index++)
               {
                   Material material = this._materialList[index];

                   if (null != material)
                   {
                       material.shader = shader_to_set;
                   }
               }
           }
        }
    }

    public bool IsModelHighlight()
    {
        return (this._modelHighlightType != ModelHighlightType.None);
    }

    public void SetActorShadowAlpha(float _value)
    {
        if (null != _actorShadow)
        {
            _actorShadow.SetShadowAlpha(_value);
        }
    }

    public void SetActorPositionColorAlpha(float _value)
    {
        if (null != _actorPositionColor)
        {
            _actorPositionColor.SetPositionColorAlpha(_value);
        }
    }

    /// <summary>
    /// Unlike SetModelHide, this toggles every child Renderer, not only the listed skinned meshes.
    /// </summary>
    public void SetHideRenderer(bool _is_hide)
    {
        Renderer[] renderer = GetComponentsInChildren<Renderer>();
        if (renderer != null)
        {
            for (int i = 0, length = renderer.Length; i < length; i++)
            {
                renderer[i].enabled = !_is_hide;
            }
        }

        float _value = _is_hide == true ? 0.0f : 1.0f;

        SetActorShadowAlpha(_value);
        SetActorPositionColorAlpha(_value);
    }

    /// <summary>
    /// Shows or hides only the skinned meshes in the renderer component; without that component
    /// nothing changes, including the shadow and position color.
    /// </summary>
    public void SetModelHide(bool _hide)
    {
        if (null == _rendererComponent)
        {
            return;
        }

        if (_rendererComponent.skinnedMeshRenderers == null)
        {
            return;
        }

        for (int i = 0, length = _rendererComponent.skinnedMeshRenderers.Length; i < length; i++)
        {
            _rendererComponent.skinnedMeshRenderers[i].enabled = !_hide;
        }

        float _value = _hide == true ? 0.0f : 1.0f;

        SetActorShadowAlpha(_value);
        SetActorPositionColorAlpha(_value);
    }

    /// <summary>
    /// Switching the flash off only disables the keyword and leaves the last struck color in place.
    /// </summary>
    public void SetMaterial_Struck(bool _is_on, Color _color = default(Color))
    {
        if (null != _materialList)
        {
            float _struck_value = _is_on == true ? 1.0f : 0.0f;

            for (int i = 0, length = _materialList.Count; i < length; ++i)
            {
                if (_is_on == true)
                {
                    _materialList[i].EnableKeyword(KEYWARD_STRUCK_SWITCH);
                }
                else
                {
                    _materialList[i].DisableKeyword(KEYWARD_STRUCK_SWITCH);
                }

                if (_is_on == true)
                {
                    _materialList[i].SetColor(PROPERTYID_STRUCK_COLOR, _color);
                }
            }
        }
    }

    public void SetInboneMesh(bool enable)
    {
        MeshRenderer[] _meshRenderer = GetComponentsInChildren<MeshRenderer>();
        if (_meshRenderer != null)
        {
            for (int i = 0; i < _meshRenderer.Length; ++i)
            {
                _meshRenderer[i].enabled = enable;
            }
        }
        ParticleSystem[] _particleSystem = GetComponentsInChildren<ParticleSystem>();
        if (_particleSystem != null)
        {
            for (int i = 0; i < _particleSystem.Length; ++i)
            {
                if (enable == false)
                {
                    _particleSystem[i].Stop();
                }
                else
                {
                    _particleSystem[i].Play();
                }
            }
        }
    }

    /// <summary>
    /// Turning ash on hides attached meshes and stops particles before the fade starts.
    /// </summary>
    public void SetMaterial_Ash(bool _is_on)
    {   
		SetInboneMesh(!_is_on);

		if (null != _materialList)
        {
            float _ash_value = _is_on == true ? 1.0f : 0.0f;

            for (int i = 0, length = _materialList.Count; i < length; ++i)
            {
                if (_is_on == true)
                {
                    _materialList[i].EnableKeyword(KEYWARD_ASH_SWITCH);
                }
                else
                {
                    _materialList[i].DisableKeyword(KEYWARD_ASH_SWITCH);
                }
            }

            if (_is_on == true)
            {
                // Each call starts a new fade coroutine; none is stopped when ash is switched off,
                // so a running fade keeps writing the ash value.
                StartCoroutine(OnProcessAshEffect());
            }
        }
    }

    public void SetMaterial_Ambient(bool _is_on)
    {
        if (null != _materialList)
        {
            float _ambient_value = (_is_on == true) ? 1.0f : 0.0f;

            for (int i = 0, length = _materialList.Count; i < length; ++i)
            {
                if (_is_on == true)
                {
                    _materialList[i].EnableKeyword(KEYWARD_AMBIENT_SWITCH);
                }
                else
                {
                    _materialList[i].DisableKeyword(KEYWARD_AMBIENT_SWITCH);
                }
            }
        }
    }

    public Transform GetBone(BONE_TYPE _bone_type)
    {
        Transform transform = null;
        _boneDic.TryGetValue(_bone_type, out transform);

        if(transform == null && Debug.isDebugBuild)
        {
            Debug.LogErrorFormat("not found bone. '[{0}] {1}'", _transform, _bone_type);
        }

        return transform;
    }

    #region [AnimationAction]

    #region [====== CALLBACK_FUNC ======]
    public Action<AnimEvent> eventAnimSync;
    #endregion [====== CALLBACK_FUNC ======]

    private void Awake()
    {
        _transform = GetComponent<Transform>();
        _anim = GetComponent<Animation>();
        _rendererComponent = GetComponent<ActorSkinnedMeshRendererComponent>();

        InitShaderProperty();

        InitBoneTransform();
        InitActorMaterialList();

        if (Debug.isDebugBuild)
        {
            CheckAnimationClip();
        }
    }

    /// <summary>
    /// Each enable resets all material effects to defaults, including ambient on.
    /// </summary>
    private void OnEnable()
    {
        ApplyDefaultMaterial();
    }

    private void OnDisable()
    {
        // Disabling clears the speed, pause and event callback, so subscribers must register again
        // after re-enabling.
        ResetAnimation();
    }

    private void InitBoneTransform()
    {
        ActorBoneComponent boneComponent = GetComponent<ActorBoneComponent>();
        if(boneComponent != null)
        {
            if (boneComponent.bones != null)
            {
                int length = boneComponent.bones.Length;
                for (int i = 0; i < length; i++)
                {
                    if (null != boneComponent.bones[i])
                    {
                        BONE_TYPE bone_type = BoneType.TypeToEnum_ForFindBone(boneComponent.bones[i].name);
                        // Dictionary.Add throws if two bones map to the same BONE_TYPE, and on
                        // this path bone types with no listed bone have no entry, so GetBone
                        // returns null for them.
                        _boneDic.Add(bone_type, boneComponent.bones[i]);
                    }
                }
                // Returning here skips the name search below, so only the bones listed in the
                // component are registered.
                return;
            }
            else if(Debug.isDebugBuild)
            {
                Debug.LogError("ActorBoneComponent::bones is null! - " + this.name);
            }
        }
        else if(Debug.isDebugBuild)
        {
            Debug.LogError("not found ActorBoneComponent! - " + this.name);
        }

        Transform[] transfoms = GetComponentsInChildren<Transform>(true);
        int transfoms_len = transfoms.Length;
        string[] boneName = System.Enum.GetNames(typeof(BONE_TYPE));
        int boneName_len = boneName.Length;
        for (int i = 0; i < boneName_len; ++i)
        {
            // The cast from index to BONE_TYPE assumes the enum values run from 0 without gaps, in
            // the same order as GetNames.
            _boneDic.Add((BONE_TYPE)i, null);

            for (int j = 0; j < transfoms_len; ++j)
            {
                // No break follows a match, so when several children share the bone name the last
                // one found wins.
                if (BoneType.TypeToString_ForFindBone((BONE_TYPE)i).Equals(transfoms[j].name))
                {
                    _boneDic[(BONE_TYPE)i] = transfoms[j];
                }

            }

            if (null == _boneDic[(BONE_TYPE)i])
            {
                if(Debug.isDebugBuild)
                {
                    Debug.LogError("not found bone. character='" + this.name + "', bone='" + boneName[i] + "'");
                }
                // A missing bone falls back to the actor's own transform, so GetBone on this path
                // never returns null for a known type.
                _boneDic[(BONE_TYPE)i] = this._transform;
            }
        }
    }

    private static void InitShaderProperty()
    {
        // Shader IDs and shader lookups are static and resolved once for all actors, on the first
        // Awake.
        if (_Initialized_ShaderProperty == false)
        {
            _Initialized_ShaderProperty = true;
            PROPERTYID_STRUCK_COLOR = Shader.PropertyToID(PROPERTY_STRUCK_COLOR);
            PROPERTYID_ASH_VALUE = Shader.PropertyToID(PROPERTY_ASH_VALUE);

            _actorDefaultShader = Shader.Find(SHADER_ACTOR_DEFAULT);
            _actorOutlineShader = Shader.Find(SHADER_ACTOR_OUTLINE);
            _actorHighlightShader = Shader.Find(SHADER_ACTOR_HIGHLIGHT);

            CheckSupportShader(_actorDefaultShader, SHADER_ACTOR_DEFAULT);
            // Highlighting is enabled only when both the outline and highlight shaders were found
            // and are supported; otherwise SetModelHighlight does nothing.
            _isSupport_HighlightShader = CheckSupportShader(_actorOutlineShader, SHADER_ACTOR_OUTLINE) && CheckSupportShader(_actorHighlightShader, SHADER_ACTOR_HIGHLIGHT);
        }
    }

    private static bool CheckSupportShader(Shader _shader, string _shader_name)
    {
        if (null != _shader)
        {
            if (_shader.isSupported == true)
            {
                return true;
            }
            else
            {
                Debug.LogWarning("not support : " + _shader.name);
            }
        }
        else
        {
            Debug.LogWarning("not found shader : " + _shader_name);
        }

        return false;
    }

    private void InitActorMaterialList()
    {
        _materialList.Clear();

        ActorSkinnedMeshRendererComponent actorRendererComponent = GetComponent<ActorSkinnedMeshRendererComponent>();
        if (null != actorRendererComponent)
        {
            if (actorRendererComponent.skinnedMeshRenderers != null)
            {
                for (int i = 0, count1 = actorRendererComponent.skinnedMeshRenderers.Length; i < count1; i++)
                {
                    SkinnedMeshRenderer skinnedMesh = actorRendererComponent.skinnedMeshRenderers[i];
                    // Renderer.materials returns per-renderer instances, so the effects below
                    // change only this actor's materials.
                    for (int j = 0, count2 = skinnedMesh.materials.Length; j < count2; ++j)
                    {
                        Material material = skinnedMesh.materials[j];

                        if (null != material)
                        {
                            _materialList.Add(material);
                        }
                    }
                }
                return;
            }
            else if (Debug.isDebugBuild)
            {
                Debug.LogError("ActorSkinnedMeshRendererComponent::skinnedMeshRenderers is null! - " + this.name);
            }
        }
        else if (Debug.isDebugBuild)
        {
            Debug.LogError("not found ActorSkinnedMeshRendererComponent! - " + this.name);
        }

        // 스킨을 직접 찾는다.
        SkinnedMeshRenderer[] skinnedMeshs = GetComponentsInChildren<SkinnedMeshRenderer>();
        if (skinnedMeshs != null)
        {
            for (int i = 0, count1 = skinnedMeshs.Length; i < count1; i++)
            {
                Material[] materials = skinnedMeshs[i].materials;
                if (materials != null)
                {
                    for (int j = 0, count2 = materials.Length; j < count2; ++j)
                    {
                        Material material = materials[j];

                        if (null != material)
                        {
                            _materialList.Add(material);
                        }
                    }
                }
            }
        }
    }

    private void ApplyDefaultMaterial()
    {
        SetModelHide(false);
        SetModelHighlight(ModelHighlightType.None);
        SetMaterial_Struck(false, default(UnityEngine.Color));
        SetMaterial_Ash(false);
        SetMaterial_Ambient(true); 
    }

    /// <summary>
    /// The value rises by frame delta time but is stepped only every 0.05s, so the fade reaches 1
    /// after roughly one second of accumulated frame time, far fewer steps than that suggests.
    /// </summary>
    private IEnumerator OnProcessAshEffect()
    {
        float _ash_value = 0.0f;
        while (_ash_value < 1.0f)
        {
            _ash_value += Time.deltaTime;
            _ash_value = ExtendMath.Clamp01(_ash_value);

            SetMeterial_AshValue(_ash_value);
            yield return new WaitForSeconds(0.05f);
        }
    }

    private void SetMeterial_AshValue(float _value)
    {
        if (null != _materialList)
        {
            for (int i = 0, length = _materialList.Count; i < length; ++i)
            {
                _materialList[i].SetFloat(PROPERTYID_ASH_VALUE, _value);
            }
        }

        // Shadow and position color fade out inversely to the ash value, reaching 0 when the model
        // is fully ash.
        float _alpha = 1.0f - _value;
        SetActorShadowAlpha(_alpha);
        SetActorPositionColorAlpha(_alpha);
    }
    #endregion [AnimationAction]

    #region [AnimationAction - Animtion]

    private bool _initializedAni = false;
    private Animation _anim = null;
    private ActorAnimSyncData _curAnimSyncData = null;
    private ANIM_STATE _curAniID = ANIM_STATE.IDLE;
    private AnimationState _curStateAnimation = null;
    private List<AnimEvent> _curEventList = null;

    private float _aniElapseTime = 0.0f; // 지나간 시간
    private float _curAniTotalTime = 0.0f;   // 전체 시간
    private float _curAniAlmostEndTime = 0.0f;

    private float _startAniSpeed = 1.0f;
    private float _multiplyAniSpeed = 1.0f;
    private float curAniSpeed { get { return _startAniSpeed * _multiplyAniSpeed; } }


    private bool _isPause = false;
    private string _bundleName = null;

    public void InitAnimation(GDS_ClientDefine.GDS_Actor actor_script)
    {
        _multiplyAniSpeed = 1.0f;

        // Sync data loads only once per controller; later calls only reset the speed multiplier.
        if (_initializedAni == false && actor_script != null)
        {
            _initializedAni = true;
            _bundleName = actor_script.Bundle;
            ActorAnimSyncData.LoadSyncData(actor_script, ref _curAnimSyncData);
            InitAnimationClips();
        }
    }

    public bool PlayAnimation(ANIM_STATE _ani_id, float _speed = 1.0f, float _start_normal_time = 0.0f, float _end_normal_time = 1.0f)
    {
        if (null != _anim)
        {
            var nameKey = _ani_id.ToString();
            AnimationState curStateAnimation = _anim[nameKey];
            if (null != curStateAnimation)
            {
                // Elapsed time restarts at 0 even when a start normal time is given, so event
                // timing counts from the call, not from the clip offset.
                _aniElapseTime = 0.0f;
                _curAniID = _ani_id;
                _startAniSpeed = _speed;
                _curStateAnimation = curStateAnimation;

                _curStateAnimation.enabled = true;
                _curStateAnimation.weight = 1.0f;
                // A clip started during a pause begins at the pause crawl speed so it does not run
                // ahead of the paused actor.
                _curStateAnimation.speed = _isPause ? 0.05f : curAniSpeed;
                _curStateAnimation.blendMode = AnimationBlendMode.Blend;
                _curStateAnimation.normalizedTime = _start_normal_time;

                _curAniTotalTime = _curStateAnimation.length;
                // The end check uses this scaled time; with a 2s clip and an end time of 0.75,
                // IsAnimationEnd reports true after 1.5s of elapsed clip time.
                _curAniAlmostEndTime = _curAniTotalTime * _end_normal_time;

                // Crossfading over 0.2s blends from whatever was playing; the state settings above
                // must be applied first so the fade targets the configured state.
                _anim.CrossFade(nameKey, 0.2f);

                // The event list is looked up after _curAniID is set, since GetCurAnimEventList
                // keys on the current ID.
                _curEventList = GetCurAnimEventList();
                return true;
            }
            else if (Debug.isDebugBuild)
            {
                Debug.LogError("not found animation-clip: [" + _bundleName + "].clip_name:" + nameKey);
            }
        }

        return false;
    }

    public float CurrentAniSpeed()
    {
        if (null != _curStateAnimation)
        {
            return _curStateAnimation.speed;
        }

        return 1.0f;
    }

    public void OnChangedAnimSpeed(float _multiply_anim_speed)
    {
        _multiplyAniSpeed = _multiply_anim_speed;
        UpdateFinalAnimSpeed();
    }

    public void ResumeAnimation()
    {
        if (_isPause)
        {
            _isPause = false;
            UpdateFinalAnimSpeed();
        }
    }

    public void PauseAnimation()
    {
        if (_isPause == false)
        {
            _isPause = true;
            UpdateFinalAnimSpeed();
        }
    }

    private void UpdateFinalAnimSpeed(bool _bForceUpdate = false)
    {
        if (null != _curStateAnimation)
        {
            // Pausing slows the state to 0.05 rather than 0, so the clip still creeps forward
            // while paused.
            float _speed = _isPause ? 0.05f : curAniSpeed;

            if (_bForceUpdate == true)
            {
                _speed = curAniSpeed;
            }

            if (_curStateAnimation.speed != _speed)
            {
                _curStateAnimation.speed = _speed;
            }
        }
    }

    public void UpdateAnimtion(float _delta_time, bool _bForceUpdate)
    {
        if (null != _curStateAnimation)
        {
            // A forced update runs even while paused and, through UpdateFinalAnimSpeed, restores
            // the full speed instead of the 0.05 pause crawl.
            if (_bForceUpdate == true || _isPause == false)
            {

                UpdateFinalAnimSpeed(_bForceUpdate);

                // Elapsed time is scaled by the combined speed so event times stay in clip
                // seconds; at speed 2 a 0.1s frame advances the clip clock by 0.2s.
                if (curAniSpeed != 1)
                {
                    _delta_time *= curAniSpeed;
                }

                _aniElapseTime += _delta_time;

                if (null != _curEventList)
                {
                    int _eventCount = _curEventList.Count;
                    if (_eventCount > 0)
                    {
                        // The hit window is half-open [previous, current), so an event at exactly
                        // 0 fires on the first update and an event landing on a frame boundary
                        // fires once, not twice.
                        float _prevElapseTime = _aniElapseTime - _delta_time;

                        for (int i = 0; i < _eventCount; ++i)
                        {
                            AnimEvent eInfo = _curEventList[i];
                            if (null != eInfo)
                            {
                                float _hitTime = eInfo.info.timeHit;
                                if (_prevElapseTime <= _hitTime && _hitTime < _aniElapseTime)
                                {
                                    if (null != this.eventAnimSync)
                                    {
                                        this.eventAnimSync(eInfo);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public bool IsExistAnimation(ANIM_STATE _ani_id)
    {
        if (null != _anim)
        {
            var _ani_state = _anim[_ani_id.ToString()];
            return (null != _ani_state) ? true : false;
        }

        return false;
    }

    public bool IsAnimationEnd()
    {
        if(null == _anim || null == _curStateAnimation)
        {
            return true;
        }
        
        if(_aniElapseTime >= _curAniAlmostEndTime || false == _anim.isPlaying)
        {
            return true;
        }
        return false;
    }

    public bool IsAnimationEnd(float ratio)
    {
        if (null == _anim || null == _curStateAnimation)
        {
            return true;
        }

        // The ratio scales the full clip length, ignoring the end time given to PlayAnimation.
        float _curAniEndTime = _curAniTotalTime * ratio;

        if (_aniElapseTime >= _curAniEndTime || false == _anim.isPlaying)
        {
            return true;
        }
        return false;
    }

    public ANIM_STATE GetCurAniID()
    {
        return _curAniID;
    }

    public AnimationState GetCurAnimState()
    {
        return _curStateAnimation;
    }

    public List<AnimEvent> GetCurAnimEventList()
    {
        List<AnimEvent> list = null;

        if (null != _curAnimSyncData)
        {
            _curAnimSyncData.eventInfoDic.TryGetValue(_curAniID, out list);
            return list;
        }

        return null;
    }

    public int GetTotalAnimEventCount(ANIM_STATE _anim_state, ANIMEVENT_TYPE _type)
    {
        // Throws if InitAnimation has not loaded sync data.
        return _curAnimSyncData.totalEventCount[(int)_anim_state, (int)_type];
    }

    private void CheckAnimationClip()
    {
        if (null != _anim)
        {
            for (ANIM_STATE id = ANIM_STATE.IDLE; id < ANIM_STATE.END; id++)
            {
                string state_name = id.ToString();
                AnimationState animationState = _anim[state_name];

                if (null == animationState)
                {
                    // These two states may legitimately be absent from a model, so their lack is
                    // not reported.
                    if (id != ANIM_STATE.SPAWN
                        && id != ANIM_STATE.SKILL_3)
                    {
                        Debug.LogWarning("not found animationClip. actor = " + this.name + ", aniName: " + state_name);
                    }
                }
            }
        }
        else
        {
            Debug.LogWarning("invalid animation. actor = " + this.name);
        }
    }
    #endregion [AnimationAction - Animtion]

    private void ResetAnimation()
    {
        _isPause = false;
        _startAniSpeed = 1.0f;
        _multiplyAniSpeed = 1.0f;

        eventAnimSync = null;
    }

    /// <summary>
    /// 상태마다 클립을 하나씩 갖춘다: ActorAnimationComponent 의 클립을 먼저 붙이고,
    /// 그래도 없는 상태(클립 없는 모델)는 싱크 데이터의 전체 시간(없으면 기본 길이)만큼의 빈 클립을 붙인다.
    /// </summary>
    private void InitAnimationClips()
    {
        if (null == _anim)
        {
            _anim = GetComponent<Animation>();
            if (null == _anim)
            {
                _anim = gameObject.AddComponent<Animation>();
            }
        }

        ActorAnimationComponent animComponent = GetComponent<ActorAnimationComponent>();
        if (null != animComponent && null != animComponent.animationClips)
        {
            for (int i = 0; i < animComponent.animationClips.Length; ++i)
            {
                AnimationClip clip = animComponent.animationClips[i];
                if (null != clip && null == _anim[clip.name])
                {
                    _anim.AddClip(clip, clip.name);
                }
            }
        }

        for (ANIM_STATE state = ANIM_STATE.IDLE; state < ANIM_STATE.END; state++)
        {
            string stateName = state.ToString();
            if (null != _anim[stateName])
            {
                continue;
            }

            AnimationClip clip = new AnimationClip();
            clip.name = stateName;
            clip.length = GetDefaultClipLength(state);
            _anim.AddClip(clip, stateName);

            AnimationState animState = _anim[stateName];
            if (null != animState)
            {
                animState.wrapMode = IsLoopState(state) ? WrapMode.Loop : WrapMode.Once;
            }
        }
    }

    private float GetDefaultClipLength(ANIM_STATE state)
    {
        List<AnimEvent> events = null;
        if (null != _curAnimSyncData && _curAnimSyncData.eventInfoDic.TryGetValue(state, out events) && null != events)
        {
            float total = 0.0f;
            for (int i = 0; i < events.Count; ++i)
            {
                if (null != events[i] && events[i].info.timeTotal > total)
                {
                    total = events[i].info.timeTotal;
                }
            }
            if (total > 0.0f)
            {
                return total;
            }
        }

        switch (state)
        {
            case ANIM_STATE.ATTACK: return 0.8f;
            case ANIM_STATE.STRUCK: return 0.3f;
            case ANIM_STATE.DEATH: return 1.0f;
            case ANIM_STATE.VICTORY: return 1.5f;
            case ANIM_STATE.SKILL_1:
            case ANIM_STATE.SKILL_2:
            case ANIM_STATE.SKILL_3: return 1.2f;
            case ANIM_STATE.SPAWN: return 0.5f;
            default: return 1.0f;
        }
    }

    private static bool IsLoopState(ANIM_STATE state)
    {
        return ANIM_STATE.IDLE == state || ANIM_STATE.NORMAL_IDLE == state || ANIM_STATE.RUN == state || ANIM_STATE.STUN == state;
    }

    /// <summary>
    /// ActorComponent 번들의 그림자를 캐릭터 아래에 붙인다. 이미 있으면 크기만 맞춘다.
    /// </summary>
    public void InitActorShadow(Transform _parent, float _terrain_height)
    {
        if (null == _actorShadow)
        {
            GameObject shadowObject = AssetBundleManager.LoadAsGameObject(AssetBundlePath.ACTOR_COMPONENT + "/ActorShadow");
            if (null == shadowObject)
            {
                return;
            }
            _actorShadow = shadowObject.GetComponent<ActorShadow>();
            if (null == _actorShadow)
            {
                Destroy(shadowObject);
                return;
            }
        }

        _actorShadow.Init(_parent, GetBone(BONE_TYPE.Bip001_Spine), _modelRadius, _terrain_height);
    }

    private void ReleaseActorShadow()
    {
        if (null != _actorShadow)
        {
            Destroy(_actorShadow.gameObject);
            _actorShadow = null;
        }
    }

    private void ReleaseActorPositionColor()
    {
        if (null != _actorPositionColor)
        {
            Destroy(_actorPositionColor.gameObject);
            _actorPositionColor = null;
        }
    }

    private void ReleaseExplorePositionColor()
    {
        if (null != _actorExplorePositionColor)
        {
            Destroy(_actorExplorePositionColor.gameObject);
            _actorExplorePositionColor = null;
        }
    }
}

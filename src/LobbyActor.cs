/*
 * Holds one lobby character: Init or InitSync load the model named by a GDS_Actor entry from the
 * actor-model bundle under this object, and Update then runs a per-actor state machine, the model
 * animation and the awake effect each frame. Passing the same entry again skips the reload and
 * only re-enters the default state. While the object is enabled, touch events let finger 0 rotate
 * the model and optionally scale the actor after a raycast hits it, and a click on the model runs
 * the subclass click action. Clear unloads the model and name board and hides the object.
 */
using UnityEngine;
using System;

public abstract partial class LobbyActor : MonoBehaviour
{
	//################################################################################
	public ulong actorSerial { get; private set; }
	public GDS_ClientDefine.GDS_Actor actorScript { get; private set; }
	public GameObject modelTarget { get; private set; }
	/// <summary>
	/// ChackPickTarget casts its rays from this camera; with no camera, picking always fails.
	/// </summary>
	public Camera pickTargetCamera = null;

	/// <summary>
	/// This is read only in OnEnable, so a change takes effect the next time the object is enabled.
	/// </summary>
	public bool receiveTouchEvent = false;
	public bool useShadow
	{
		get { return _useShadow; }
		set { _useShadow = value; }
	}

	/// <summary>
	/// zoomAction scales the whole actor during a drag, clickAction gates OnClickAction, and
	/// rotationAction turns only the model.
	/// </summary>
	public bool zoomAction = false;
	public bool clickAction = true;
	public bool rotationAction = true;


	
	//----------------------------------------------------
	public int loadedActorID
	{
		// Falls back to 0 when no entry is loaded, so IsSameActor never matches an unloaded actor
		// against a nonzero id.
		get { return (null != actorScript) ? actorScript.ID : 0; }
	}

	public string actorName
	{
		get { return (null != actorScript) ? actorScript.InName: string.Empty; }
	}

	/// <summary>
	/// Each state's Enter writes this, so it names the last state entered.
	/// </summary>
	[HideInInspector]
	public LobbyActorStateType curState;
	public Transform actorTransform { get; private set; }

	public Transform modelTransform
	{
		get { return (null != _modelController) ? _modelController.modelTransform : null; }
	}

	private Action<LobbyActor> _funcModelLoadComplete;
	private ActorModelController _modelController;
	private ActorNameBoard _nameBoard;

	private bool _useShadow = true;
	/// <summary>
	/// Records whether the handlers are subscribed, so RegisteEvent never adds them twice and
	/// UnRegisteEvent removes only what was added.
	/// </summary>
	private bool _isTouchEvent = false;

	private bool _pickingModel;
	private float _pickStartAngle;
	private float _pickStartScale = 1.0f;

	private bool _IsExplore;
	private bool _IsStuable;
	private int _actorLevel;

	private FiniteStateMachine<LobbyActor> _FSM;
	private AwakeEffect _awakeEffect = new AwakeEffect();
	/// <summary>
	/// Stays -1 until an Init call sets it; InitSync always sets 1.
	/// </summary>
	public int Seq = -1;
	//################################################################################
	public bool NowAsyncload = false;
	public int PosIndex = 0;
	public bool TryReLoad = false;

	protected abstract void InitLobbyActor();
	protected abstract void ClearLobbyActor();
	protected abstract Vector3 GetDefaultAngle();
	protected abstract FSMState<LobbyActor> GetDefaultState();
	protected abstract void OnClickAction();
	public abstract void OnProcessing_Idle(float _delta_time);

	public bool IsLoaded()
	{
		if(NowAsyncload == false && TryReLoad == false && actorScript != null && _modelController != null)
		{ return true; }
		return false;
	}

	/// <summary>
	/// A different entry clears the old actor and loads the new model, and LoadModel fires the
	/// callback. The same entry skips the reload, re-enters the default state and fires the
	/// callback with success. Level and serial update either way, and the awake effect is set up
	/// last so it sees the current model controller.
	/// </summary>
	public bool Init(GDS_ClientDefine.GDS_Actor _script, int _level, int _akwkeLv, ulong _serial, Action<LobbyActor> _func_model_load_complete = null, bool IsExplore = false, bool IsStuable = false, int seq = 1)
	{
		Seq = seq;

		actorSerial = _serial;
		_actorLevel = _level;

		if (actorScript != _script)
		{
			Clear();
			_funcModelLoadComplete = _func_model_load_complete;
			actorScript = _script;

			_IsExplore = IsExplore;
			_IsStuable = IsStuable;

			LoadModel();
		}

		else
		{
			_funcModelLoadComplete = _func_model_load_complete;
			InitModelState();

			CallBack(true);
		}

		_awakeEffect.Init(actorScript, _akwkeLv, actorTransform, _modelController, false);

		// Returns false when no controller exists, for example when _script is null: Clear has run
		// and LoadModelSync returns early.
		return (null != _modelController);
	}

	/// <summary>
	/// Follows the same flow as Init but never sets NowAsyncload and never calls the callback
	/// itself; the callback is only stored. It also leaves _IsExplore and _IsStuable unchanged.
	/// </summary>
	public bool InitSync(GDS_ClientDefine.GDS_Actor _script, int _level, int _akwkeLv, ulong _serial, Action<LobbyActor> _func_model_load_complete = null)
	{
		Seq = 1;

		actorSerial = _serial;
		_actorLevel = _level;

		if (actorScript != _script)
		{
			Clear();

			_funcModelLoadComplete = _func_model_load_complete;
			actorScript = _script;
			
			LoadModelSync();
		}
		else
		{
			_funcModelLoadComplete = _func_model_load_complete;
			InitModelState();
		}

		_awakeEffect.Init(actorScript, _akwkeLv, actorTransform, _modelController, false);

		return (null != _modelController);
	}
	
	public void Clear()
	{
		TryReLoad = false;

		// Without a loaded entry, Clear only resets TryReLoad.
		if (null != actorScript)
		{
			ClearLobbyActor();
			UnloadModel();
			UnloadNameBoard();

			actorScript = null;

			if (null != actorTransform)
			{
				actorTransform.localEulerAngles = Vector3.zero;
			}

			if (null != gameObject)
			{
				// Hiding the object fires OnDisable, which unsubscribes the touch events;
				// LoadModelSync reactivates it.
				gameObject.SetActive(false);
			}

			_awakeEffect.Release();
		}
	}

	public void PlayAnimation(ANIM_STATE _ani_id, float _speed = 1.0f)
	{
		if (null != _modelController)
		{
			_modelController.PlayAnimation(_ani_id, _speed, 0.0f, 1.0f);
		}
	}

	public void ResumeAnimation()
	{
		if (null != _modelController)
		{
			_modelController.ResumeAnimation();
		}
	}

	public void PauseAnimation()
	{
		if (null != _modelController)
		{
			_modelController.PauseAnimation();
		}
	}

	public bool IsAnimationEnd()
	{
		if (null != _modelController)
		{
			return _modelController.IsAnimationEnd();
		}

		// With no model, nothing is playing, so this reports the animation as finished.
		return true;
	}

	public void ChangeState(FSMState<LobbyActor> e)
	{
		if (null != _modelController && null != e)
		{
			if (null == _FSM)
			{
				_FSM = new FiniteStateMachine<LobbyActor>();
				_FSM.Configure(this, null);
			}
			else
			{
				_FSM.ChangeState(e);
			}
		}
	}

	/// <summary>
	/// Reports a hit only when the first collider struck is the model root object itself; a
	/// collider on a child of the model does not count.
	/// </summary>
	public bool ChackPickTarget(float _curX, float _curY)
	{
		if (null != modelTarget && null != pickTargetCamera)
		{
			Ray lRay = pickTargetCamera.ScreenPointToRay(new Vector3(_curX, _curY, 0));
			RaycastHit lHit;
			if (Physics.Raycast(lRay, out lHit))
			{
				if (modelTarget == lHit.collider.gameObject)
				{
					return true;
				}
			}

		}

		return false;
	}

	public void TryClickAction()
	{
		if (clickAction)
			OnClickAction();
	}

	public void BeginInteractive()
	{
		// Repeated Began events during one drag keep the original start values.
		if (!_pickingModel)
		{
			_pickingModel = true;

			// Rotation is read from the model but scale from the actor root, because
			// MoveInteractive writes to each of those.
			_pickStartAngle = modelTransform.localEulerAngles.y;
			_pickStartScale = actorTransform.localScale.x;
		}
	}

	public void MoveInteractive(float _distX, float _distY)
	{
		if (_pickingModel)
		{
			if (rotationAction)
			{
				// Example: a start angle of 90 and distX of 30 give 60; x and z are reset to 0.
				float lAngle = (_pickStartAngle - _distX);
				modelTransform.localEulerAngles = new Vector3(0, lAngle, 0);
			}
			if (zoomAction)
			{
				// Example: a start scale of 1.0 with distY 50 gives 1.5, while distY 200 gives
				// 3.0, which is clamped to 2.5; the actor root is scaled uniformly.
				float lScale = _pickStartScale + (_distY * 0.01f);
				lScale = ExtendMath.Clamp(lScale, 0.8f, 2.5f);
				actorTransform.localScale = new Vector3(lScale, lScale, lScale);
			}
		}
	}

	public void EndInteractive()
	{
		if (_pickingModel)
		{
			_pickingModel = false;
		}
	}

	//################################################################################
	void Awake()
	{
		actorTransform = GetComponent<Transform>();

		_FSM = new FiniteStateMachine<LobbyActor>();
		_FSM.Configure(this, null);
	}

	void OnDestroy()
	{
		_FSM = null;
	}

	void OnEnable()
	{
		// When a load reactivates this object, this Release runs inside LoadModelSync, before Init
		// sets the awake effect up again.
		_awakeEffect.Release();

		RegisteEvent();
	}

	void OnDisable()
	{
		UnRegisteEvent();
	}

	void Update()
	{
		// Nothing ticks until a model controller exists.
		if (null != _modelController)
		{
			if (null != _FSM)
			{
				_FSM.Update(Time.deltaTime);
			}

			_modelController.UpdateAnimtion(Time.deltaTime, false);
			_awakeEffect.Update(Time.deltaTime);
		}
	}

	private void RegisteEvent()
	{
		if (receiveTouchEvent && !_isTouchEvent)
		{
			_isTouchEvent = true;
			TouchEvent.eventBegin0 += OnTouchEvent;
			TouchEvent.eventMove0 += OnTouchEvent;
			TouchEvent.eventEnd0 += OnTouchEvent;
			TouchEvent.eventClick += OnClickEvent;
		}
	}

	private void UnRegisteEvent()
	{
		if (_isTouchEvent)
		{
			TouchEvent.eventBegin0 -= OnTouchEvent;
			TouchEvent.eventMove0 -= OnTouchEvent;
			TouchEvent.eventEnd0 -= OnTouchEvent;
			TouchEvent.eventClick -= OnClickEvent;
			_isTouchEvent = false;
		}
	}

	private void OnClickEvent(int _id, float _curX, float _curY)
	{
		if (clickAction)
		{
			if (ChackPickTarget(_curX, _curY))
			{
				TryClickAction();
			}
		}
	}

	private void OnTouchEvent(TouchPhase _type, int _id, float _curX, float _curY, float _distX, float _distY)
	{
		// Only the first finger drives rotation and zoom; other touch ids are ignored.
		if (0 == _id)
		{
			switch (_type)
			{
				case TouchPhase.Began:
				{
					// A drag starts only on the model; Moved and Ended do nothing unless
					// _pickingModel was set here.
					if (ChackPickTarget(_curX, _curY))
					{
						BeginInteractive();
					}
				}
				break;

				case TouchPhase.Moved:
				{
					MoveInteractive(_distX, _distY);
				}
				break;

				case TouchPhase.Ended:
				{
					EndInteractive();
				}
				break;
			}
		}
	}

	//################################################################################

	private void CallBack(bool success)
	{
		// Both paths call the callback; they differ only in TryReLoad, which callers can see
		// through IsLoaded.
		if (success == true)
		{
			TryReLoad = false;
			if (_funcModelLoadComplete != null)
			{
				_funcModelLoadComplete(this);
			}
		}
		else
		{
			TryReLoad = true;
			if (_funcModelLoadComplete != null)
			{
				_funcModelLoadComplete(this);
			}
		}
	}

	/// <summary>
	/// Sets up the board as the other overload does with awake level 0, then shows the ability
	/// value if the board loaded.
	/// </summary>
	public void LoadNameBoard(GDE_AbilityType _abil_type, float _value, float _actor_scale, float _posY)
	{
		LoadNameBoard(_actor_scale, _posY, 0);
		if (null != _nameBoard)
		{
			_nameBoard.SetAbility(_abil_type, _value);
		}
	}

	private void InitModelState()
	{
		if (null != modelTarget)
		{
			ChangeState(GetDefaultState());

		}
	}

	//################################################################################
	public bool Init(GDS_ClientDefine.GDS_Actor _script)
	{
		return Init(_script, 1, 0, 0);
	}

	public bool InitSync(int _actor_id, int _level, int _akwkeLv, ulong _serial, Action<LobbyActor> _func_model_load_complete = null, bool IsExplore = false, bool IsStuable = false)
	{
		_IsExplore = IsExplore;
		_IsStuable = IsStuable;
		return InitSync(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_actor_id), _level, _akwkeLv, _serial, _func_model_load_complete);
	}

	/// <summary>
	/// Awake level is not part of the comparison.
	/// </summary>
	public bool IsSameActor(int _actor_id, int _level, ulong _serial)
	{
		return loadedActorID == _actor_id && _actorLevel == _level && actorSerial == _serial;
	}

	/// <summary>
	/// 번들 로드가 바로 끝나므로 비동기 로드도 동기 로드 뒤에 완료 콜백을 부른다.
	/// </summary>
	private void LoadModel()
	{
		NowAsyncload = true;
		// IsLoaded returns false while the flag is set, including during InitLobbyActor, which the
		// load calls.
		bool success = LoadModelSync();
		NowAsyncload = false;

		CallBack(success);
	}

	/// <summary>
	/// ActorModel 번들에서 모델을 읽어 액터 아래에 붙인다. 번들에 모델이 없으면 빈 모델 오브젝트를 쓴다.
	/// </summary>
	private bool LoadModelSync()
	{
		if (null == actorScript)
			return false;

		// Model falls back to Bundle when it is empty; for example, an empty Model and a Bundle of
		// "X" load ACTOR_MODEL/X and name the object "X".
		string modelName = string.IsNullOrEmpty(actorScript.Model) ? actorScript.Bundle : actorScript.Model;
		GameObject model = AssetBundleManager.LoadAsGameObject(AssetBundlePath.ACTOR_MODEL + "/" + modelName);
		if (null == model)
			model = new GameObject(modelName);
		model.name = modelName;

		modelTarget = model;
		Transform trans = model.transform;
		// Parented with worldPositionStays false so the model sits in the actor's space. It is
		// then placed at the origin with the subclass default angle and the entry's uniform scale.
		trans.SetParent(actorTransform, false);
		trans.localPosition = Vector3.zero;
		trans.localEulerAngles = GetDefaultAngle();
		trans.localScale = new Vector3(actorScript.ModelScale, actorScript.ModelScale, actorScript.ModelScale);

		// Reuses a controller already on the prefab, otherwise adds one, so _modelController is
		// set from here on.
		_modelController = model.GetComponent<ActorModelController>();
		if (null == _modelController)
			_modelController = model.AddComponent<ActorModelController>();
		_modelController.InitAnimation(actorScript);
		_modelController.InitModelSize();

		// Activation comes before InitLobbyActor and the default state, and it fires OnEnable.
		gameObject.SetActive(true);

		InitLobbyActor();
		InitModelState();
		// Every path past the null check returns true, so a missing bundle asset still counts as a
		// successful load.
		return true;
	}

	private void UnloadModel()
	{
		if (null != _modelController)
		{
			_modelController.Release();
			_modelController = null;
		}

		if (null != modelTarget)
		{
			Destroy(modelTarget);
			modelTarget = null;
		}
	}

	public void LoadNameBoard(float _actor_scale, float _posY, int _awake_level = 0)
	{
		// The board is loaded once and reused on later calls; if the asset is missing, the method
		// returns without showing anything.
		if (null == _nameBoard)
		{
			GameObject go = AssetBundleManager.LoadAsGameObject(AssetBundlePath.UI_BATTLE + "/ActorNameBoard");
			if (null == go)
				return;
			_nameBoard = go.GetComponent<ActorNameBoard>();
		}

		_nameBoard.InitLocalInfo(actorTransform, _actor_scale, _posY);
		// Without an entry, only the board position is updated, and any text from an earlier call
		// stays.
		if (null != actorScript)
		{
			// 레벨, 등급(각성 별), 직업
			if (null != _nameBoard.levelNameText)
				_nameBoard.levelNameText.text = string.Format("Lv.{0}", _actorLevel);
			if (null != _nameBoard.gradeUI)
				_nameBoard.gradeUI.SetGrade(actorScript.Grade, _awake_level, false);
			if (null != _nameBoard.classUI)
				_nameBoard.classUI.SetClassImage(actorScript.ClassType, actorScript.ElementType);
		}
		_nameBoard.gameObject.SetActive(true);
	}

	public void UnloadNameBoard()
	{
		if (null != _nameBoard)
		{
			Destroy(_nameBoard.gameObject);
			_nameBoard = null;
		}
	}
}

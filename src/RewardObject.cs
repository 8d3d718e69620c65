using UnityEngine;
using System.Collections;

[System.Serializable]
public struct RewardObjectStepData
{
	public float autoNextStepTime;      /// <summary> 다음 스텝으로 넘어갈 수 있는 (자동) 시간 </summary>
	public float interactiveDelayTime;  /// <summary> 다수의 연출들은 터치에 반응하면 안된다. </summary>

	public void Clear() {
		autoNextStepTime = 0f;
		interactiveDelayTime = 0f;
	}
}

/// <summary>
/// 보상처리 연출 (3d 로드와수령, 트랜지션, 머터리얼 효과 등)
/// </summary>
public abstract partial class RewardObject : MonoBehaviour
{
	private const float GEN_TRANS_TIME = 0.5f;

	public Camera cameraDirector;		//< 케릭터가 나타날 카메라 offset +position/rotation, cos/tan으로 계산하여 위치 설정
	public Transform modelGroupTransform;	//< 하위구조에 실제모델과 이펙트들이 들어있다.
	public RewardObjectStepData stepIdle;
	public RewardObjectStepData stepMove;
	public RewardObjectStepData stepOpen;

	private bool _isDone; /// <summary> 연출 끝. </summary>
	private RewardObjectStepData _curStepData;
	private Vector3 _startPosition;
	private Vector3 _goalPosition;
	private bool _isPauseStep = false;
	private bool _is_first_clear_reward = false; /// <summary> 초회클리어 보상여부 </summary>
	private GDE_RewardType _curRewardType;
	private Coroutine _fadeOutCoroutine;

	/// <summary> 시작 스케일 </summary>
	protected abstract float GetStartScale();

	/// <summary> 이동이 끝났을때 목표 스케일 </summary>
	protected abstract float GetGoalScale();

	/// <summary> 카메라줌 연출 시간 </summary>
	protected abstract float GetZoomTransTime();

	/// <summary> 타원의 방정식으로 보는 sin 계산( cos 100% ) </summary>
	protected abstract float GetObjectGoalOffsetY();

	/// <summary> 초기화 </summary>
	protected abstract void Awake_Object();

	/// <summary> 활성화 된 경우 </summary>
	protected abstract void OnEnable_Object();

	/// <summary> 해재 </summary>
	protected abstract void Release_Object();

	/// <summary> Gen 연출 동안 </summary>
	protected abstract void UpdateGenMovement( float _factor );

	/// <summary> 줌인 되면서 변하는 오브젝트 위치 </summary>
	protected abstract Vector3 GetPosition_MoveState(Vector3 _start_pos, Vector3 _goal_pos, float _factor);

	/// <summary> 줌인 되면서 변하는 오브젝트 크기 </summary>
	protected abstract Vector3 GetScale_MoveState(float _start_scale, float _goal_scale, float _factor);

	/// <summary> 단계가 바뀌었을때 </summary>
	protected abstract void OnChangedStep(RewardObjectStep _cur_step);

    /// <summary>현재 단계</summary>
    private RewardObjectStep  _curStep = RewardObjectStep.None;

	public bool isDone { get { return this._isDone; } }
	
	/// <summary>
	/// 시작전에 초기화 
	/// </summary>
	protected void StartStep(Vector3 _start_pos, GDE_RewardType _rewardType) {
		// Starting pauses the step timers. The Gen coroutine resumes them after the rise and fall,
		// or the first clear window resumes them later.
		_curRewardType = _rewardType;

		// 보상 대기 타임
		PauseStep();

		// 초회클리어 여부
		_is_first_clear_reward = IsFirstClearReward();

		Vector3 _startScreenPos;

		Camera _uiCamera = Camera.main;
		if (null != _uiCamera)
		{
			_startScreenPos = _uiCamera.WorldToScreenPoint(_start_pos);
		}
		else
		{
			_startScreenPos = GetDefaultStartScreenPos();
		}
		// The fixed depth of 2 places the start point 2 units in front of the director camera, at
		// the same screen spot as the source.
		_startScreenPos.z = 2.0f;

		_startPosition = cameraDirector.ScreenToWorldPoint(_startScreenPos);
		_goalPosition = GetGoalPos();

		float _start_scale = GetStartScale();

		modelGroupTransform.position = _startPosition;
		modelGroupTransform.localScale = new Vector3(_start_scale, _start_scale, _start_scale);

		NextStep();
	}

	protected Vector3 GetGoalPos() {
		Transform _trans = cameraDirector.transform;	// 카메라 강제약속
		// The goal is 10 units ahead of the director camera, plus the subclass Y offset.
		Vector3 _goal_pos = _trans.position + _trans.forward * 10f;
		_goal_pos.y += GetObjectGoalOffsetY();
		return _goal_pos;
	}
	
	/// <summary>  타이밍을 일시정지 </summary>
	public void PauseStep() {
		_isPauseStep = true;
	}

	/// <summary> 타이밍 다시 시작 </summary>
	public void ResumeStep() {
		_isPauseStep = false;
	}
	
	public void Clear() {
		Release_Object();

		_isDone = false;
		_curStep = RewardObjectStep.None;
		_curStepData.Clear();
	}

	private void Awake() {
		Awake_Object();
	}

	private void OnEnable() {
		OnEnable_Object();
		// These subscriptions are removed in OnDisable, which also clears the object, so a
		// re-enable starts from None.
		TouchEvent.eventBegin0 += OnTouchEvent;
		UIMgr.eventOpenSubWindow += OnOpenFirstClearWindow;
		UIMgr.eventClosedSubWindow += OnCloseFirstClearWindow;
	}

	private void OnDisable() {
		TouchEvent.eventBegin0 -= OnTouchEvent;
		UIMgr.eventOpenSubWindow -= OnOpenFirstClearWindow;
		UIMgr.eventClosedSubWindow -= OnCloseFirstClearWindow;
		Clear(); //오브젝트 초기화
	}

	private void Update() {
		if(true == _isPauseStep) {
			return;
		}

		// The interactive delay only blocks taps. The auto time advances a step when it runs out.
		// Both use unscaled time, so changing the time scale does not stall them.
		if( 0 < _curStepData.interactiveDelayTime ) {
			_curStepData.interactiveDelayTime -= Time.unscaledDeltaTime;
			if( _curStepData.interactiveDelayTime < 0f ) {
				_curStepData.interactiveDelayTime = 0f;
			} 
		}

		if( 0 < _curStepData.autoNextStepTime ) {
			_curStepData.autoNextStepTime -= Time.unscaledDeltaTime;
			if( _curStepData.autoNextStepTime < 0f ) {
				_curStepData.autoNextStepTime = 0f;
				NextStep();
			}
		}
	}

	/// <summary> 
	/// 유니티 에디터 테스트용 
	/// </summary>
	private Vector3 GetDefaultStartScreenPos() {
		Transform _trans = cameraDirector.transform;
		Vector3 _pos = _trans.position + _trans.forward * 5f;
		_pos += _trans.right * 5f;
		return cameraDirector.WorldToScreenPoint(_pos);	//카메라 강제약속
	}
	/// <summary>
	/// A tap advances a step unless the object is paused or still inside the interactive delay.
	/// </summary>
	private void OnTouchEvent( TouchPhase _type, int _id, float _curX, float _curY, float _distX, float _distY ) {
		if(true == _isPauseStep) {
			return;
		}

		if( 0 < _curStepData.interactiveDelayTime ) {
			return;
		}

		NextStep();
	}
	
	private void NextStep() {
		// Steps run None, Idle, Move, Open. An advance after Open ends the show: the fade is
		// stopped, ambient intensity goes back to 1, and isDone is set.
		if( _curStep < RewardObjectStep.Open ) {
			_curStep += 1;
			switch( _curStep ) {
			case RewardObjectStep.Idle:
				StartCoroutine( OnProcess_Gen() );
				_curStepData = stepIdle;
				break;

			case RewardObjectStep.Move:
				_fadeOutCoroutine = StartCoroutine( OnProcess_FadeOut() );
				StartCoroutine( OnProcess_ZoomObject() );
				_curStepData = stepMove;
				break;

			case RewardObjectStep.Open:
				_curStepData = stepOpen;
				break;
			}
			OnChangedStep( _curStep );
		} else {

			if( null != _fadeOutCoroutine ) {
				this.StopCoroutine(_fadeOutCoroutine);
				_fadeOutCoroutine = null;
			}
			
			RenderSettings.ambientIntensity = 1.0f;
			_isDone = true;
		}
	}

	private IEnumerator OnProcess_Gen() {
		SetDefaultCameraClearFlag();

		float _start_height = _startPosition.y;
		// The object rises 3 units over the first half and falls back over the second. For
		// example, factor 0.75 gives fly factor 0.5 of the ease-in descent. The whole arc takes
		// 0.5 seconds.
		float _min_height = _startPosition.y;
		float _max_height = _min_height + 3f;

		float _factor = 0f;
		while( _factor < 1f ) {
			_factor += Time.deltaTime / GEN_TRANS_TIME;
			_factor = ExtendMath.Clamp01( _factor );

			Vector3 _movePos = _startPosition;
			float _fly_factor = _factor * 2.0f;
			if( _factor > 0.5f ) {
				_fly_factor -= 1.0f;
				_movePos.y = ExtendMath.EaseInCirc( _max_height           , _min_height,      _fly_factor );
			}
			else {
				_movePos.y = ExtendMath.EaseOutCirc( _start_height      , _max_height,      _fly_factor );
			}

			// Only actors move along the arc. Other rewards only receive UpdateGenMovement.
			if(_curRewardType.Equals(GDE_RewardType.Actor)) {
				modelGroupTransform.position = _movePos;
			}
			UpdateGenMovement( _factor );
			yield return null;
		}

		if( true == _is_first_clear_reward ) {
			// 초회 보상 
			OpenFirstClearRewardUI();
		} else {
			ResumeStep();	
		}		
	}
	
	private IEnumerator OnProcess_FadeOut() {

		float _start = RenderSettings.ambientIntensity;
		float _trans_time = GetZoomTransTime();
		bool isCameraOn = false;
		
		float _factor = 0f;
		while( _factor < 1f ) {
			_factor += Time.deltaTime / _trans_time;
			_factor = ExtendMath.Clamp01( _factor );
			
			RenderSettings.ambientIntensity = ExtendMath.Lerp(_start, 0f, _factor);
			// Once the fade passes 90%, the camera switches to depth only, and does so just once.
			if( false == isCameraOn && 0.9f < _factor ) {
				SetPostEffectCameraClearFlag();
				isCameraOn = true;
			}
			yield return null;
		}
	}
	
	private IEnumerator OnProcess_ZoomObject() {

		float _trans_time = GetZoomTransTime();
		float _start_scale = GetStartScale();
		float _goal_scale = GetGoalScale();
		
		float _factor = 0f;
		while( _factor < 1f ) {
			_factor += Time.deltaTime / _trans_time;
			_factor = ExtendMath.Clamp01( _factor );
			
			modelGroupTransform.position = GetPosition_MoveState( _startPosition, _goalPosition, _factor );
			modelGroupTransform.localScale = GetScale_MoveState( _start_scale, _goal_scale, _factor );
			yield return null;
		}
	}

	private void SetDefaultCameraClearFlag() {
		if( null != cameraDirector ) { 
			cameraDirector.clearFlags = CameraClearFlags.SolidColor;
		}
	}

	private void SetPostEffectCameraClearFlag() {
		if( null != cameraDirector ) {
			cameraDirector.clearFlags = CameraClearFlags.DepthOnly;
			cameraDirector.backgroundColor = Color.black;
		}
	}
	
	/// <summary>
	/// 초회클리어 보상: 현재 전투 맵의 초회클리어 보상이 이번 보상에 들어 있다
	/// </summary>
	private bool IsFirstClearReward()
	{
		BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
		if (null == handle || null == handle.curMapScript || GDE_RewardType.None == handle.curMapScript.FirstClearRewardType)
			return false;

		GDS_ClientDefine.GDS_Map map = handle.curMapScript;
		return handle.battleReward.rewardList.Exists(_info => _info.rewardType == map.FirstClearRewardType && _info.value == map.FirstClearRewardID);
	}

	/// <summary>
	/// 초회클리어 창을 연다 (창이 열리고 닫히면 단계를 이어간다)
	/// </summary>
	private void OpenFirstClearRewardUI()
	{
		UIMgr.OpenSubWindow(SubWindowType.firstClear);
	}

	/// <summary> 초회클리어 창 열릴때까지 기다림 </summary>
	private IEnumerator OnProcess_ShowFirstClearWindow()
	{
		// Resumes about one second after the window opened.
		float time = 1f;
		while (time >= 0)
		{
			time -= Time.deltaTime;
			yield return null;
		}
		ResumeStep();
	}
	
	/// <summary>
	/// 초회클리어 창 열릴때
	/// </summary>
	/// <param name="_subWindowType"></param>
	private void OnOpenFirstClearWindow(SubWindowType _subWindowType)
	{
		if (_subWindowType.Equals(SubWindowType.firstClear))
		{
			StartCoroutine(OnProcess_ShowFirstClearWindow());
		}
	}
	
	/// <summary>
	/// 초회클리어 창 닫힐때
	/// </summary>
	/// <param name="_subWindowType"></param>
	private void OnCloseFirstClearWindow(SubWindowType _subWindowType)
	{
		if (_subWindowType.Equals(SubWindowType.firstClear))
		{
			ResumeStep();
		}
	}
}

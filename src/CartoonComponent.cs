/*
 * Plays a queue of cartoon scene prefabs on a canvas, one after another. Initialize must come
 * first: it sets where scenes load from and whether finishing the last page exits, and it
 * registers the back-key handler that Release removes. Show empties the queue, adds a name and, if
 * no process is running, starts a coroutine. For each queued name it loads the scene, waits for
 * the mask and background effects, fades in and waits for an exit request, fading out only after
 * the last scene. Buttons, clicks, the back key and an auto-scroll timer move through pages, and
 * subclasses decide which buttons show.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.EventSystems;

[RequireComponent(typeof(CanvasGroup))]
public partial class CartoonComponent : MonoBehaviour, IPointerClickHandler {
	#region Interface
	public Canvas _Canvas;

	public Image bgImage;
	public RectTransform maskTransform;

	public Button exitButton;
	public GameObject exitButtonGO;
	public Button nextButton;
	public GameObject nextButtonGO;
	public Button prevButton;
	public GameObject prevButtonGO;

	public Text TouchToNextSceneText;
	#endregion

	#region System
	/// <summary>
	/// Subclasses pass their type from their own parameterless constructors, and the type is not
	/// changed afterwards.
	/// </summary>
	protected CartoonComponent(CartoonType _type) {
		cartoonType = _type;
	}

	public CartoonType cartoonType { get; private set; }
	public CartoonResourceType resourceType { get; private set; }

	private CartoonScene curCartoonScene;

	/// <summary>
	/// Holds either the show or the hide coroutine; null means idle, and IsValidCartoon treats null
	/// as not playing.
	/// </summary>
	protected IEnumerator _process;
	public IEnumerator process { get { return _process; } }

	public bool IsFromReplay { get { return (cartoonType == CartoonType.Replay); } }
	public bool IsFinishToExit { get; private set; }

	/// <summary>
	/// True until the first page advance; it decides whether the touch-to-next text is shown.
	/// </summary>
	protected bool IsFirstViewPage = true;

	protected IEnumerator _auto_scroll_process;

	public float autoScrollIntervalSecond = 10f;

	private CanvasGroup _canvasGroup;
	private RectTransform _bgTransform;

	private CartoonEffect_MaskSize _effect_MaskSize;
	private CartoonEffect_BGColor _effect_BGColor;

	/// <summary>
	/// First-in, first-out queue of scene names; empty names are never added.
	/// </summary>
	private List<string> reservedSceneName = new List<string>();
	
	void Awake () {
		_canvasGroup = GetComponent<CanvasGroup>();
		// Reuses effect components already on the object instead of adding duplicates.
		_effect_MaskSize = AddEffectComponent<CartoonEffect_MaskSize>();
		_effect_BGColor = AddEffectComponent<CartoonEffect_BGColor>();

		if (null != _canvasGroup)
			_canvasGroup.alpha = 0.0f;

		if(null != bgImage)
			_bgTransform = bgImage.rectTransform;

		if (null != exitButton)
			exitButton.onClick.AddListener(OnExitScene);

		if (null != nextButton)
			nextButton.onClick.AddListener(OnNextPage);

		if (null != prevButton)
			prevButton.onClick.AddListener(OnPrevPage);
	}

	void OnDestroy()
	{
		_effect_MaskSize = null;
		_effect_BGColor = null;

		if (null != exitButton)
			exitButton.onClick.RemoveListener(OnExitScene);

		if (null != nextButton)
			nextButton.onClick.RemoveListener(OnNextPage);

		if (null != prevButton)
			prevButton.onClick.RemoveListener(OnPrevPage);
	}
	#endregion


	public bool isPlaying { get; private set; }

	public void Show(string cartoon_scene_name)
	{
		reservedSceneName.Clear();

		// If a show process is already running, this name plays after the current scene exits,
		// replacing anything queued before.
		PushReserveScene(cartoon_scene_name);
		
		if(null == _process)
		{
			_process = OnProcess_Show();
			StartCoroutine(_process);
		}
	}

	public void Hide()
	{
		if(null != _process)
		{
			// Interrupts the show loop; the hide coroutine then fades out and unloads the current
			// scene.
			StopCoroutine(_process);
			_process = null;
		}
		
		_process = OnProcess_Hide();
		StartCoroutine(_process);
	}

	private bool _is_exit;
	IEnumerator OnProcess_Show()
	{
		isPlaying = true;

		string scene_name;
		while (PopNextScene(out scene_name)) {
			// Lets subclasses prepare before each load attempt.
			OnTryLoadScene();

			// Cleared for each scene so that an exit requested for the previous scene does not
			// skip this one.
			_is_exit = false;
			yield return OnProcess_ShowNextScene(scene_name);
		}

		_process = null;

		// Reached once the queue is drained; a scene that failed to load is simply skipped on the
		// way.
		UnloadCartoonScene();
		isPlaying = false;
	}

	IEnumerator OnProcess_ShowNextScene(string cartoon_scene_name)
	{
		if (LoadCartoonScene(cartoon_scene_name))
		{
			yield return WaitComponentEffectFinish();

			OnLoadedScene();
			UpdateButtonState();

			yield return OnProcess_FadeIn();

			AutoScroll();

			// Waits until OnExitScene, the back key or a finished last page sets the exit flag.
			while(!_is_exit)
				yield return null;

			// With another scene queued the canvas stays visible, so the next scene replaces this
			// one without a fade.
			if (!HasNextScene()) {
				yield return OnProcess_FadeOut();
			}
		}
	}

	IEnumerator OnProcess_Hide()
	{
		if(null != curCartoonScene) {
			// Fading still works here because _process now holds this hide coroutine, which keeps
			// IsValidCartoon true.
			yield return OnProcess_FadeOut();

			UnloadCartoonScene();
		}

		_process = null;
		isPlaying = false;
	}

	/// <summary>
	/// Loads the cartoon scene of the name (the bundle "Cartoon/name" or the Resources path
	/// "Cartoon/name", by resourceType) under the mask and starts it at its first page.
	/// </summary>
	bool LoadCartoonScene(string cartoon_scene_name)
	{
		// Only one scene exists at a time, so the previous one is cleared and destroyed first.
		UnloadCartoonScene();

		GameObject scene_go = null;
		if (CartoonResourceType.Resources == resourceType) {
			GameObject prefab = Resources.Load(AssetBundlePath.CARTOON_PATH + cartoon_scene_name) as GameObject;
			if (null != prefab)
				scene_go = Instantiate(prefab) as GameObject;
		} else {
			scene_go = AssetBundleManager.LoadAsGameObject(AssetBundlePath.CARTOON_PATH + cartoon_scene_name + "/" + cartoon_scene_name);
		}

		if (null == scene_go)
			return false;

		CartoonScene scene = scene_go.GetComponent<CartoonScene>();
		scene.resourceType = resourceType;
		// Without a mask the scene goes under this component's own transform; a scene whose Init
		// fails is destroyed and reported as not loaded.
		if (!scene.Init(cartoon_scene_name, this, (null != maskTransform) ? maskTransform : transform)) {
			Destroy(scene_go);
			return false;
		}

		curCartoonScene = scene;
		return true;
	}

	void UnloadCartoonScene()
	{
		if (null != curCartoonScene) {
			curCartoonScene.Clear();
			Destroy(curCartoonScene.gameObject);
			curCartoonScene = null;
		}
	}

	public void OnExitScene()
	{
		_is_exit = true;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// A click anywhere on the component acts like the next-page button.
		OnNextPage();
	}

	public virtual void OnNextPage()
	{
		if ( IsValidCartoon() )
		{
			// When the scene has no further page, it either restarts at page 0 or, if
			// IsFinishToExit is set, ends the scene.
			if (!curCartoonScene.OnNextPage()) {
				if (!IsFinishToExit) {
					curCartoonScene.SetPage(0, true);
				} else {
					_is_exit = true;
				}
			}
			IsFirstViewPage = false;
			UpdateButtonState();

			// Restarting the timer gives each page a full interval after any manual move.
			AutoScroll();
		}
	}

	bool PopNextScene(out string nextSceneName) {
		if (0 < reservedSceneName.Count) {
			nextSceneName = reservedSceneName[0];
			reservedSceneName.RemoveAt(0);
		} else {
			nextSceneName = string.Empty;
		}

		return !string.IsNullOrEmpty(nextSceneName);
	}

	bool HasNextScene() {
		return 0 < reservedSceneName.Count;
	}

	public void PushReserveScene(string nextSceneName) {
		if(string.IsNullOrEmpty(nextSceneName))
			return;

		reservedSceneName.Add(nextSceneName);
	}

	protected virtual void OnTryLoadScene()
	{ }

	protected virtual void OnLoadedScene()
	{ }

	public virtual void OnPrevPage()
	{
		if ( IsValidCartoon() )
		{
			curCartoonScene.OnPreviousPage();
			UpdateButtonState();

			AutoScroll();
		}
	}

	protected void AutoScroll()
	{
		if(!IsUseAutoScroll())
		{
			return;
		}

		// Only one timer runs; an older one is cancelled before the new one starts.
		if(null != _auto_scroll_process)
		{
			StopCoroutine(_auto_scroll_process);
			_auto_scroll_process = null;
		}

		_auto_scroll_process = OnAutoScrollTimer();
		StartCoroutine(_auto_scroll_process);
	}

	IEnumerator OnAutoScrollTimer()
	{
		yield return new WaitForSeconds(autoScrollIntervalSecond);

		// OnNextPage restarts the timer itself, so pages keep advancing every interval until the
		// scene ends.
		OnNextPage();
	}

	protected bool IsValidCartoon()
	{
		// Both a running process and a loaded scene are required; otherwise navigation and button
		// updates do nothing.
		return (null != _process && null != curCartoonScene);
	}

	protected void SetVisible_TouchToNextScene(bool isShow)
	{
		if(null != TouchToNextSceneText)
			UIMgr.SetActive(TouchToNextSceneText.gameObject, isShow);
	}

	protected void SetVisible_ExitButton(bool isShow)
	{
		UIMgr.SetActive(exitButtonGO, isShow);
	}

	protected void SetVisible_PrevButton(bool isShow)
	{
		UIMgr.SetActive(prevButtonGO, isShow);
	}

	protected void SetVisible_NextButton(bool isShow)
	{
		UIMgr.SetActive(nextButtonGO, isShow);
	}

	void InputBackKey() { 
		// The back key exits when an exit button is shown, and otherwise goes back a page.
		if (IsShow_ExitButton()) {
			OnExitScene();
			return;
		}

		OnPrevPage();
	}

	public virtual void Initialize(CartoonResourceType _resourceType , bool isFinishToExit)
	{ 
		resourceType = _resourceType;
		IsFinishToExit = isFinishToExit;

		IsFirstViewPage = true;

		// Must be paired with Release, which removes this handler and stops every coroutine.
		GameMgr.PushEscapeFunc(InputBackKey);
	}

	public virtual void Release()
	{ 
		GameMgr.PopEscapeFunc(InputBackKey);

		StopAllCoroutines();
		_process = null;
	}

	public void ForceUpdateButtonState()
	{
		UpdateButtonState();
	}

	protected virtual void UpdateButtonState()
	{
		if ( IsValidCartoon() )
		{
			SetVisible_TouchToNextScene(IsShow_TouchToNextSceneText());
			SetVisible_ExitButton(IsShow_ExitButton());
			SetVisible_PrevButton(IsShow_PrevButton());
			SetVisible_NextButton(IsShow_NextButton());
		}
	}

	protected virtual bool IsShow_TouchToNextSceneText()
	{
		if(IsFromReplay)
			return false;

		return IsFirstViewPage ? true : false;
	}

	protected virtual bool IsShow_ExitButton()
	{
		return IsFromReplay ? true : false;
	}

	protected virtual bool IsShow_PrevButton()
	{
		if(null != curCartoonScene)
		{
			if (cartoonType == CartoonType.Prologue)
				return false;
			
			// Hidden for the prologue and on the very first cut of the first page.
			bool show_prev_button = !(curCartoonScene.IsFirstCut_Of_FirstPage());
			return show_prev_button;
		}
		
		return false;
	}

	protected virtual bool IsShow_NextButton()
	{
		if(null != curCartoonScene)
		{
			if(cartoonType == CartoonType.Prologue)
				return false;

			return !(curCartoonScene.IsLastCut_Of_LastPage());
		}
		
		return false;
	}

	protected virtual bool IsUseAutoScroll()
	{
		// An interval of zero or less turns auto-scrolling off, and replays never auto-scroll.
		if(autoScrollIntervalSecond <= 0.0f)
			return false;

		return !IsFromReplay;
	}

	protected IEnumerator OnProcess_FadeIn()
	{
		if ( IsValidCartoon() )
		{
			float _start_alpha = _canvasGroup.alpha;

			float _factor = 0.0f;
			while(_factor < 1.0f)
			{
				// Unscaled time doubled makes the fade last about half a second even when the game
				// is paused, about 30 steps at 60 frames per second.
				_factor += Time.unscaledDeltaTime * 2f;
				_factor = ExtendMath.Clamp01(_factor);

				_canvasGroup.alpha = ExtendMath.Lerp(_start_alpha, 1.0f, _factor);

				yield return null;
			}
		}
	}

	protected IEnumerator OnProcess_FadeOut()
	{
		if ( IsValidCartoon() )
		{
			float _start_alpha = _canvasGroup.alpha;

			float _factor = 0.0f;
			while(_factor < 1.0f)
			{
				// Same half-second curve as the fade in, ending fully transparent.
				_factor += Time.unscaledDeltaTime * 2f;
				_factor = ExtendMath.Clamp01(_factor);

				_canvasGroup.alpha = ExtendMath.Lerp(_start_alpha, 0.0f, _factor);

				yield return null;
			}
		}
	}

	T AddEffectComponent<T>() where T : UnityEngine.Component
	{
		T component = GetComponent<T>();
		if(null == component)
			component = gameObject.AddComponent<T>();

		return component;
	}

	IEnumerator WaitComponentEffectFinish()
	{
		// Polls each effect's process until it clears, the mask first and then the background
		// color.
		if(null != _effect_MaskSize)
			while(null != _effect_MaskSize.process)
				yield return null;

		if(null != _effect_BGColor)
			while(null != _effect_BGColor.process)
				yield return null;
	}

	public void ApplyMaskSize(Vector2 _new_size, CartoonTransType _trans_type, float _trans_time)
	{
		// Ignored until Awake has created the effect component.
		if(null != _effect_MaskSize)
		{
			_effect_MaskSize.Apply(maskTransform, _bgTransform, _new_size, _trans_type, _trans_time);
		}
	}

	public void ApplyBGColor(Color _color, float _trans_time)
	{
		if(null != _effect_BGColor)
		{
			_effect_BGColor.Apply(bgImage, _color, _trans_time);
		}
	}
}

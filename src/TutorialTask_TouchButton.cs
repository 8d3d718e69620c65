/*
 * Tutorial step that makes the player press one named control. Process finds the control by name,
 * has TutorialWindow.FindCanvas rebuild its parent chain, places a copy under that chain with an
 * arrow, and hooks the copy's Button or the ToggleUI tutorial event to OnTouch. When no object has
 * that name, the step reports itself done at once. End removes the handlers again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class TutorialTask_TouchButton : BaseTutorialTask
{
    private GameObject      _go             = null;
    private GameObject      _copy           = null;
    private TutorialWindow  _window         = null;
    private Transform       _parent         = null;
    private Actor           _skillUser      = null;
    
    private ActorCardSlotUI cardSlotUi      = null;
    private ToggleUI        toggle          = null;   
    private MissionItem     missionItem     = null;
    private TempleItem      templeItem      = null;
    private TouchSlotUI     touchSlot       = null;
    private RuneCardSlotUI  runeCardSlot    = null;
    private RuneSlotUI      runeSlot        = null;

    private bool            _isTouch        = false;
    private bool            _isBegin        = false;

    public TutorialTask_TouchButton(TutorialTaskType _taskType, string _value) :
        base(_taskType, _value)
    {}

    protected override void End()
    {
        if (null != _copy &&
            _copy.GetComponent<CombatIconUI>())
        {
            _copy.GetComponent<CombatIconUI>().eventTouch -= OnTouch;
        }

        if (null != toggle)
        {
            ToggleUI.eventTutorialToggle -= OnTouch;
            toggle = null;
        }
    }

    /// <summary>
    /// Raises a copy of the control named by value above the touch-blocking overlay, points an
    /// arrow at it and waits for it to be touched.
    /// </summary>
    protected override void Process()
    {
        // Reset so the first touch is accepted again for this step.
        _isTouch = false;
        _window = Object.FindObjectOfType<TutorialWindow>();
        _go = GameObject.Find(value);
        if (null == _go)
        {
            _window.Task(taskType, null);
            return;
        }

        _window.FindCanvas(_go);
        _copy = Object.Instantiate(_go) as GameObject;
        _window.SetButtonObject(_copy);
        _window.SetSelectArrow(_copy);

        Button button = _copy.GetComponent<Button>();
        if (null != button)
        {
            button.onClick.AddListener(OnTouch);
        }

        // A toggle reports through the static ToggleUI.eventTutorialToggle, which End removes only
        // while toggle is still set.
        toggle = _copy.GetComponent<ToggleUI>();
        if (null != toggle)
        {
            ToggleUI.eventTutorialToggle += OnTouch;
        }
    }

    /// <summary>
    /// The first touch passes the click on to the original control and ends the task.
    /// </summary>
    void OnTouch()
    {
        // Guards against a second report when both the button and the toggle event fire, or on
        // repeated touches.
        if (_isTouch) return;
        _isTouch = true;

        Button button = _go.GetComponent<Button>();
        if (null != button)
        {
            // The original control's onClick is invoked so the game acts as if the real control
            // had been pressed.
            button.onClick.Invoke();
        }

        // Passing the copy lets TutorialWindow destroy it when it moves to the next step.
        _window.Task(taskType, _copy);
    }

    void OnTouchSlot(TouchSlotUI slot, PointerEventData eventData)
    {
        if (null != touchSlot)
        {
            OnTouch();
        }
    }
}

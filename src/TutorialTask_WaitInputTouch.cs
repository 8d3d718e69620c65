using UnityEngine;
using System.Collections;

public partial class TutorialTask_WaitInputTouch : BaseTutorialTask
{
    private TutorialWindow  _window     = null;
    private bool            _isTouch    = false;
    private bool            _isBegin    = false;
    private float           _facter     = default(float);

    public TutorialTask_WaitInputTouch(TutorialTaskType _taskType, string _value) : 
        base(_taskType, _value)
    {}

    /// <summary>
    /// Counts down a timer given by the task value and, once it runs out, acts as if the player
    /// touched.
    /// </summary>
    public override IEnumerator OnProcess()
    {
        // The value must be an integer string; anything else makes int.Parse throw. Example: "3"
        // gives 3, which runs out after about 1.5 s.
        _facter = int.Parse(value);

        // A value of 0 or less skips the wait, and the check after it does not fire for exactly 0.
        while (0 < _facter)
        {
            // Unscaled time keeps the countdown running while the game is paused with timeScale 0;
            // the factor of 2 makes each unit half a second.
            _facter -= Time.unscaledDeltaTime * 2.0f;

            yield return null;
        }

        // Fires only when the count has gone below zero.
        if (0 > _facter)
            OnTouch();
    }

    /// <summary>
    /// Waits for a touch on the window, or for the timer run by OnProcess.
    /// </summary>
    protected override void Process()
    {
        _isTouch = false;
        _window = Object.FindObjectOfType<TutorialWindow>();
        _window.eventWaitInputTouch += OnTouch;
        _window.CoroutineProcess();
    }

    /// <summary>
    /// The first touch (or the timer) ends the task; later ones are ignored.
    /// </summary>
    void OnTouch()
    {
        if (_isTouch) return;

        _isTouch = true;
        _window.Task(taskType, null);
    }

    protected override void End()
    {
        // Removes the handler from this window so a later OnTouchInput cannot finish an ended
        // task; _window must be set by then.
        _window.eventWaitInputTouch -= OnTouch;
    }
}

/*
 * Shows a boss-focus overlay and lets the player skip it. The skip button returns any held actor
 * to idle and force-ends the sequence view, but the window closes only when SetSequence has stored
 * a sequence first. ShowUI and ShowAnimator both switch the focus group and fire its "Focus"
 * trigger when turning it on. ShowUI also shows the skip button only while the focus group is
 * hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FocusOnBossWindow : MainWindow
{
    public Text actorTitle;
    public Text actorName;
    public Button skipButton;


    Actor _actor;
    string _bossModelName;
    string _bossBundle;
    GDE_MapType _curMapType;
    SequenceView _sequenceView;
    public GameObject FocusGroup;
    Animator _animator;


    protected override WindowType GetWindowType()
    {
        return WindowType.focusOnBoss;
    }

    protected override void InitWindow()
    {
        if (null != FocusGroup)
        {
            // Fetched once here. ShowAnimator and ShowUI call SetTrigger on it whenever the group
            // is turned on, so FocusGroup needs an Animator component.
            _animator = FocusGroup.GetComponent<Animator>();
        }

    }

    protected override IEnumerator OnProcess_Open()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    protected override void OnEscapeProcess()
    {

    }

    void SetActorTitle(string _title)
    {
        if (null != actorTitle)
        {
            actorTitle.text = _title;
        }
    }

    void SetActorName(string _name)
    {
        if (null != actorName)
        {
            actorName.text = _name;
        }
    }

    public void OnClick_SkipButton()
    {
        if(null != _actor)
        {
            _actor.ChangeState(ActorFSM_Idle.Instance);
        }

        if(null != _sequenceView)
        {
            _sequenceView.EndView_Force();
            // Closing happens only inside this branch. Without a stored sequence, a skip only
            // changes the actor's state.
            CloseWindow();
        }
    }


    public void ShowAnimator(bool _IsOn)
    {
        if(null != FocusGroup)
        {
            FocusGroup.SetActive(_IsOn);
            if (_IsOn) _animator.SetTrigger("Focus");
        }
    }

    public void ShowUI(bool _IsOn)
    {
        if(null != FocusGroup)
        {
            FocusGroup.SetActive(_IsOn);
            if (_IsOn) _animator.SetTrigger("Focus");
        }


        // Runs even when FocusGroup is missing. The skip button is the inverse of the focus group:
        // visible while the group is off.
        skipButton.gameObject.SetActive(!_IsOn);
    }

    public void SetSequence(SequenceView _sequence)
    {
        // A null argument is ignored, so any previously stored sequence stays in place.
        if(null != _sequence)
        {
            _sequenceView = _sequence;
        }
    }
}

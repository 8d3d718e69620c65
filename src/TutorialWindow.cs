/*
 * Runs one tutorial as a list of tasks, one step at a time. SetTutorialData loads the list and
 * resets the step; when the window is enabled it either shows the skip box or starts the current
 * task through Process_Task. Each task reports back through Task with its type, which ends it,
 * stops its coroutine, destroys any copy it raised and begins the next, until TutorialEnd saves
 * completion and closes the window. The window also serves the tasks: the dialog and hero image,
 * touch forwarding through eventWaitInputTouch, and FindCanvas with SetButtonObject and
 * SetSelectArrow, which rebuild a control's parent chain so a copy lands where the original was.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class TutorialWindow : Tutorial
{
    public TutorialDialog           Dialog;
    public GameObject               TouchObject;
    public GameObject               HighlightObject;
    public GameObject               AdventureButton;
    public GameObject               SelectArrow;
    public GameObject               TouchBackGround;
    public GameObject               BlockBackGround;
    public GameObject               text;
    public TutorialMessageBox_Skip  messageBox_Skip;
    public TutorialMessageBox_ImgIcon   messageBox_ImgIcon;
    public TutorialMessageBox_Slot      messageBox_Slot;

    private string                  _tutorialText       = string.Empty;

    private Sprite                  _heroImage          = null;
    private Sprite                  _helpImage          = null;
    private GameObject              _highlightObj       = null;

    private TutorialData            _curTutorialData    = null;
    private List<BaseTutorialTask>  _taskList           = null;
    /// <summary>
    /// Index of the running task in _taskList; it passes the last index once the tutorial has
    /// ended.
    /// </summary>
    private int                     _taskStep           = default(int);
    /// <summary>
    /// Set on the first OnEnable after SetTutorialData, so enabling the window again neither
    /// restarts nor repeats the current step.
    /// </summary>
    private bool                    _task               = false;
    /// <summary>
    /// The current task's coroutine started by CoroutineProcess; Task stops it when the step ends.
    /// </summary>
    private IEnumerator             _taskProcess        = null;
    private Transform               _buttonParent       = null;
    /// <summary>
    /// Arrow offsets from the control: above it by default, below it and turned 180 degrees for the
    /// home, close and help buttons; both are set from a Vector2, so z is 0.
    /// </summary>
    public Vector3                  objArrowPos         = new Vector2(0f, 100f);
    public Vector3                  objUnderArrowPos    = new Vector2(0f, -150f);

    private List<GameObject>        parentList          = new List<GameObject>();
    private List<GameObject>        copyList            = new List<GameObject>();

    public event Action eventWaitInputTouch = null;

    /*-----------------------------------------------------------------------------------------------------------
	| Coroutine
	-----------------------------------------------------------------------------------------------------------*/
	protected override void InitWindow()
    {
    }

    /// <summary>
    /// The tutorial takes no escape; OnProcess_Open and each task remove this handler again, so Back
    /// passes to what is under the tutorial.
    /// </summary>
    protected override void OnEscapeProcess()
    {
    }

	protected override IEnumerator OnProcess_Open()
    {
        // The escape handler is removed on open, so Back is not caught by the tutorial.
        GameMgr.PopEscapeFunc(OnEscapeProcess);

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        if (null != _curTutorialData)
        {
            _curTutorialData = null;
        }

        // Closing also closes the dialog and lifts the touch block, whether the tutorial ended or
        // was skipped.
        Dialog.Close();
        TouchBlock(false);

        yield return null;
    }

    /*-----------------------------------------------------------------------------------------------------------
	| MonoBehaviour
	-----------------------------------------------------------------------------------------------------------*/
    private void OnEnable()
    {
        if (false == _task)
        {
            _task = true;

            if (null != _curTutorialData &&
                _curTutorialData.TutorialSkip)
            {
                // The block is turned on unless TouchBackGround is already active.
                if(false == TouchBackGround.activeSelf)
                {
                    TouchBlock(true);
                }
                
                // With TutorialSkip set, the tasks do not start here; the skip box with OK and
                // Cancel is shown instead.
                messageBox_Skip.Init(MessageButtonType.OK_CANCEL);
            }
            else if(null != _taskList)
            {
                Process_Task();
            }
        }
    }

	/*-----------------------------------------------------------------------------------------------------------
	| Interface
	-----------------------------------------------------------------------------------------------------------*/
    public void OnTouchInput()
    {
        // Raised only when a task listens, e.g. TutorialTask_WaitInputTouch.
        if (null != eventWaitInputTouch)
            eventWaitInputTouch();
    }

    public void Process_Task()
    {
        GameMgr.PopEscapeFunc(OnEscapeProcess);

        // Every step begins with the blocking overlay on; TutorialEnd and closing the window turn
        // it off.
        TouchBlock(true);

        // An empty list or a step past the end starts nothing.
        if(_taskStep <= _taskList.Count - 1)
        {
            _taskList[_taskStep].OnBeginProcess();
        }
    }

    public void CoroutineProcess()
    {
        if(_taskStep <= _taskList.Count - 1)
        {
            // Called by a task to run its OnProcess as a coroutine on this window; the handle is
            // kept so Task can stop it.
            _taskProcess = _taskList[_taskStep].OnProcess();
            StartCoroutine(_taskProcess);
        }
    }

    public void OpenDialog(TutorialTaskType type, string text)
	{
		// The text is kept and shown with the current hero and help images; the dialog opens only
		// if it is assigned.
		_tutorialText = text;

        if (null != Dialog)
        {
            Dialog.SetDialog(type, _heroImage, _tutorialText, _helpImage);
            Dialog.Open();
        }
	}

    public void CloseDailog(TutorialTaskType type)
    {
        if (null != Dialog)
        {
            Dialog.Close();
            // Closing the dialog counts as finishing the step of the given type.
            Task(type, null);
        }
    }

    /// <summary>
    /// Sets the tutorial to run before the window opens; its tasks start again from the first.
    /// </summary>
    public void SetTutorialData(TutorialData _data)
    {
        _curTutorialData = _data;
        _taskList = (null != _data) ? _data.taskList : null;
        _taskStep = 0;
        // Clearing _task makes the next OnEnable start the tasks again.
        _task = false;
    }

    /// <summary>
    /// A task reports it is done. Only the current step's type counts: its task ends, the copy it
    /// raised is removed, and the next step begins. After the last step the tutorial ends.
    /// </summary>
    public void Task(TutorialTaskType _type, GameObject _obj)
    {
        // Drops reports made before any data is set, after the list has ended, or by a task other
        // than the current one; e.g. a stale event from an earlier step does nothing here.
        if (null == _taskList || _taskStep > _taskList.Count - 1 || _taskList[_taskStep].taskType != _type)
            return;

        // The task ends before the next begins, so its handlers are removed first.
        _taskList[_taskStep].OnEndProcess();

        if (null != _taskProcess)
        {
            // Stops the task's coroutine, e.g. the timer of TutorialTask_WaitInputTouch.
            StopCoroutine(_taskProcess);
            _taskProcess = null;
        }

        if (null != _obj)
        {
            Destroy(_obj);
            if (0 < copyList.Count)
                DestroyObject();
        }

        ++_taskStep;

        if (_taskStep <= _taskList.Count - 1)
        {
            // The next step starts within this call, so a task that reports itself done from
            // Process runs the following steps at once.
            Process_Task();
        }
        else
        {
            TutorialEnd();
        }
    }

    /// <summary>
    /// The tutorial is finished (its last step ended, or it was skipped): it is saved and the
    /// window closes.
    /// </summary>
    public void TutorialEnd()
    {
        if (null != _curTutorialData)
        {
            // Marked finished locally, then reported to the account manager by its ID.
            _curTutorialData.IsFinished = true;
            AccountMgr.Instance.TryTutorialComplete(_curTutorialData.ID);
        }

        TouchBlock(false);
        CloseWindowUI();
    }

    /// <summary>
    /// Shows the hero image (icon path) on the left or right of the dialog.
    /// </summary>
    public void LoadHeroImage(bool _is_left, string _icon_path)
    {
        if (null == Dialog || null == Dialog.HeroImage)
            return;

        Image image = _is_left ? Dialog.HeroImage.L_HeroImage : Dialog.HeroImage.R_HeroImage;
        if (null != image)
        {
            image.gameObject.SetActive(true);
            UIAssetIcon icon = image.GetComponent<UIAssetIcon>();
            if (null != icon)
                icon.LoadImage(_icon_path);
            // The image's current sprite is kept as _heroImage, which OpenDialog passes to the
            // dialog.
            _heroImage = image.sprite;
        }
    }

    public void UnloadHeroImage()
    {
        // With _heroImage cleared, later dialogs open without a hero image.
        _heroImage = null;
        if (null != Dialog && null != Dialog.HeroImage)
        {
            Dialog.HeroImage.UnloadImage();
        }
    }

    public void SetButtonObject(GameObject _copy)
    {
        if(null != _buttonParent)
        {
            // Without an earlier FindCanvas the copy stays where Instantiate put it.
            _copy.transform.SetParent(_buttonParent);
        }
    }

    /*-----------------------------------------------------------------------------------------------------------
	| Ui
	-----------------------------------------------------------------------------------------------------------*/
    public void SetSelectArrow(GameObject _copy)
    {
        if(null != SelectArrow)
        {
            // A new arrow per call, made a child of the copy or of its skill slot, so it goes when
            // the copy is destroyed.
            GameObject obj = Instantiate(SelectArrow) as GameObject;
            obj.SetActive(true);

            BattleSkillSlot battleSkillSlot = _copy.GetComponentInChildren<BattleSkillSlot>();
            if(null != battleSkillSlot)
            {
                obj.transform.SetParent(battleSkillSlot.transform);
            }
            else
            {
                obj.transform.SetParent(_copy.transform);
            }

            RectTransform objRect = obj.GetComponent<RectTransform>();

            if(null != objRect)
            {
                // Controls whose name contains one of these texts get the arrow below them,
                // pointing the other way; the name checked is the copy's, which Instantiate gives
                // a "(Clone)" suffix.
                if(_copy.name.Contains("Btn_Home") || _copy.name.Contains("CloseBtn") || _copy.name.Contains("Btn_Help_Info")
                || _copy.name.Contains("Btn_Help"))
                {
                    objRect.anchoredPosition = objUnderArrowPos;
                    objRect.eulerAngles = new Vector3(0f, 0f, 180f);
                }
                else
                {
                    objRect.anchoredPosition = objArrowPos;
                }

                // The arrow is shown at twice its scale.
                objRect.localScale = new Vector3(2f, 2f, 2f);
                
            }
        }
    }

    public void FindCanvas(GameObject _go, bool _highlightObject = false)
    {
        GameObject obj = null;

        if(null != _go)
        {
            // Walks up from the control's parent until an object with a Canvas; the control needs
            // a Canvas above it for this loop to stop.
            Transform parent = _go.transform.parent;

            while(null == parent.GetComponent<Canvas>())
            {
                parentList.Add(parent.gameObject);
                parent = parent.parent;
            }

            // If the direct parent already has a Canvas nothing is built, and _buttonParent keeps
            // its previous value.
            if(0 < parentList.Count)
            {
                for(int i = 0; i < parentList.Count; i++)
                {
                    obj = new GameObject();
                    copyList.Add(obj);
                }

                int cnt = copyList.Count - 1;

                for(int i = 0; i < copyList.Count; i++)
                {
                    RectTransform parentRect = parentList[i].GetComponent<RectTransform>();
                    if(null != parentRect)
                    {
                        RectTransform copyRect = copyList[i].AddComponent<RectTransform>();
                        copyRect.anchorMax = parentRect.anchorMax;
                        copyRect.anchorMin = parentRect.anchorMin;
                        copyRect.anchoredPosition = parentRect.anchoredPosition;
                        copyRect.pivot = parentRect.pivot;
                        copyRect.sizeDelta = parentRect.sizeDelta;
                        copyRect.transform.localScale = parentRect.transform.localScale;
                    }

                    if(i + 1 <= cnt)
                    {
                        copyList[i].transform.SetParent(copyList[i + 1].transform);
                    }
                    else
                    {

                        if(false == _highlightObject)
                        {
                            TouchObject.SetActive(true);

                            copyList[copyList.Count - 1].transform.SetParent(TouchObject.transform);
                        }
                        else
                        {
                            HighlightObject.SetActive(true);

                            copyList[copyList.Count - 1].transform.SetParent(HighlightObject.transform);
                        }
                        
                        copyList[copyList.Count - 1].transform.localPosition = Vector3.zero;
                        copyList[copyList.Count - 1].GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                        copyList[copyList.Count - 1].transform.localScale = Vector3.one;
                    }
                    
                    _buttonParent = copyList[0].transform;
                }
            }
        }
    }

    private void DestroyObject()
    {
        if(null != TouchObject && null != HighlightObject)
        {
            Destroy(copyList[copyList.Count - 1]);

            if(null != parentList)
            {
                parentList.Clear();
            }
            if(null != copyList)
            {
                copyList.Clear();
            }

            TouchObject.SetActive(false);
            HighlightObject.SetActive(false);
        }
    }

    public void TouchBlock(bool _isOn)
    {
        // Switches only BlockBackGround; TouchBackGround is left as it is.
        BlockBackGround.SetActive(_isOn);
    }
}

/*
 * Shared popup that can show one of several layouts: default, slot, icons, images, and currency or
 * package purchase. Instance loads the prefab once from an asset bundle and keeps it hidden.
 * Callers set result callbacks, optional actor data and escape handling. An Ok, Cancel or third
 * button hides the box, whose OnDisable resets escape handling and hides and clears every layout,
 * and only then is the saved callback given the answer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class MessageBox : MonoBehaviour
{
    public MessageBox_Default messageDefault;

    public MessageBox_Slot messageSlot;

    public MessageBox_SlotIcon messageSlotIcon;

    public MessageBox_Icon messageIcon;

    public MessageBox_ImgIcon messageImgIcon;

    public MessageBox_Img messageImg;

    public MessageBox_BuyCurrency MessageBuyCurrency;

    public MessageBox_BuyPackage MessageBuyPackage;

    Action<bool>    _notifyMessage;

    Action<bool, ActorData> _notifyActorMessage;

    Action<bool>    _notifyThirdMessage;

    Action _escapeFunc;

    ActorData _actorData;

    /// <summary>
    /// Counts enabled message boxes; OnDisable clamps it at zero so it never goes negative.
    /// </summary>
    static int _openCount;

    /// <summary>
    /// Static hook told true on each enable and false on each disable of any MessageBox.
    /// </summary>
    public static Action<bool> eventMessageBoxActive = null;

    static MessageBox _instance = null;

    /// <summary>
    /// The shared message box (UI_MsgBox bundle), loaded once under the sub window root and kept
    /// hidden until it is shown.
    /// </summary>
    public static MessageBox Instance
    {
        get
        {
            if (null == _instance)
            {
                GameObject go = AssetBundleManager.LoadAsGameObject(AssetBundlePath.UI_MSG_BOX + "/MessageBox");
                // When loading fails, _instance stays null, Instance returns null and the next
                // access tries to load again.
                if (null != go)
                {
                    // Passing false keeps the prefab's local layout under the new parent instead
                    // of its world position.
                    go.transform.SetParent(UIMgr.Instance.uiListRoot[(int)eUIListRoot.SubWindow].transform, false);
                    go.SetActive(false);
                    _instance = go.GetComponent<MessageBox>();
                }
            }
            return _instance;
        }
    }

    void OnEnable()
    {
        ++_openCount;
        if(null != eventMessageBoxActive)
        {
            eventMessageBoxActive(true);
        }
    }

    /// <summary>
    /// Resets shared state whenever the box hides, so the next popup starts without the last one's
    /// callbacks or escape handler; _notifyActorMessage and _actorData are not reset here.
    /// </summary>
    void OnDisable()
    {
        --_openCount;
        if (_openCount <= 0)
        {
            _openCount = 0;
        }
        if(null != eventMessageBoxActive)
        {
            eventMessageBoxActive(false);
        }

        if (null != _escapeFunc)
        {
            GameMgr.PopEscapeFunc(_escapeFunc);
            _escapeFunc = null;
        }

        // Turns escape-key checking back on if SetEscape(false) had turned it off.
        if (GameMgr.checkEscapeKey == false)
        {
            GameMgr.checkEscapeKey = true;
        }

        _notifyMessage = null;
        _notifyThirdMessage = null;

        if(null != messageDefault)
        {
            UIMgr.SetActive( messageDefault.gameObject, false );
            messageDefault.ClearBtn();
        }

        if(null != messageSlot)
        {
            UIMgr.SetActive(messageSlot.gameObject, false);
            messageSlot.Clear();
        }

        if(null != messageIcon)
        {
             UIMgr.SetActive( messageIcon.gameObject, false );
             messageIcon.ClearBtn();
        }

        if(null != messageImgIcon)
        {
            UIMgr.SetActive( messageImgIcon.gameObject, false );
            messageImgIcon.ClearBtn();
        }

        if(null != messageSlotIcon)
        {
            UIMgr.SetActive( messageSlotIcon.gameObject, false );
            messageSlotIcon.ClearBtn();
        }

        if(null != messageImg)
        {
            UIMgr.SetActive(messageImg.gameObject, false);
            messageImg.ClearBtn();
        }
        
        if (null != MessageBuyCurrency)
        {
            UIMgr.SetActive(MessageBuyCurrency.gameObject, false);
            MessageBuyCurrency.ClearBtn();
        }

        if (null != MessageBuyPackage)
        {
            UIMgr.SetActive(MessageBuyPackage.gameObject, false);
            MessageBuyPackage.ClearBtn();
        }
    }


    /// <summary>
    /// True registers OnEscapeProcess so Escape acts as Cancel until the box hides; false only
    /// turns off GameMgr.checkEscapeKey, which OnDisable turns back on.
    /// </summary>
    public void SetEscape(bool _isEscape)
    {
        GameMgr.checkEscapeKey = _isEscape;

        if (_isEscape)
        {
            _escapeFunc = OnEscapeProcess;
            GameMgr.PushEscapeFunc(_escapeFunc);
        }
    }

    void OnEscapeProcess()
    {   
        OnClick_Cancel();
    }

    public void SetResultFunction(Action<bool> _result_func)
    {
        _notifyMessage = _result_func;
    }

    /// <summary>
    /// The second callback answers the third button only; Ok and Cancel go to the first.
    /// </summary>
    public void SetResultFunction(Action<bool> _result_func_one, Action<bool> _result_func_two)
    {
        _notifyMessage = _result_func_one;
        _notifyThirdMessage = _result_func_two;
    }

    /// <summary>
    /// Pairs with SetActorData; the callback gets the answer together with that actor.
    /// </summary>
    public void SetResultFunction(Action<bool, ActorData> _result_func)
    {
        _notifyActorMessage = _result_func;
    }

    public void SetActorData(ActorData _actor)
    {
        _actorData = _actor;
    }

    /// <summary>
    /// The box closes (OnDisable drops the callbacks), then the answer goes to the result functions.
    /// </summary>
    void OnClickBtn(bool _is_ok)
    {
        Action<bool> notify = _notifyMessage;
        Action<bool, ActorData> notifyActor = _notifyActorMessage;
        ActorData actor = _actorData;

        // OnDisable does not clear these two, so they are cleared here before hiding.
        _notifyActorMessage = null;
        _actorData = null;
        UIMgr.SetActive(gameObject, false);

        if (null != notify)
        {
            notify(_is_ok);
        }
        if (null != notifyActor)
        {
            notifyActor(_is_ok, actor);
        }
    }

    /// <summary>
    /// Copied before hiding because OnDisable nulls _notifyThirdMessage; the actor callback is not
    /// called for the third button.
    /// </summary>
    void OnClickThird(bool _is_ok)
    {
        Action<bool> notify = _notifyThirdMessage;

        UIMgr.SetActive(gameObject, false);

        if (null != notify)
        {
            notify(_is_ok);
        }
    }

    public void OnClick_Ok()
    {
        OnClickBtn(true);
    }

    public void OnClick_Cancel()
    {
        OnClickBtn(false);
    }

    public void OnClick_Thrid()
    {
        OnClickThird(true);
    }
}

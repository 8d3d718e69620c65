using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 배틀 중일 때 일시정지/재개 버튼
/// </summary>
public partial class BattlePauseButton : MonoBehaviour
{
    /// <summary>
    /// Static, so subscribers outlive any single button and must unsubscribe themselves.
    /// </summary>
    public static System.Action<bool> eventChangePause = null;

    public List<GameObject> playStateObjList = null;      // 배틀 진행 중일 때 활성화 할 객체
    public List<GameObject> pauseStateObjList = null;     // 배틀 일시 중지 시 활성화할 객체
    public UnityEngine.UI.Image buttonImage = null;       // 버튼 이미지
    public Sprite pauseSprite = null;                     // 배틀 중일 때 표시할 스프라이트
    public Sprite playSprite = null;                      // 배틀 일시 중지 시 표시할 스프라이트
    public BattlePauseActiveList PauseActiveList;

    bool _isPause = false;

    public void TogglePause()
    {
        SetPause(!_isPause);
    }

    void Awake()
    {
        useGUILayout = false;
    }

    void SetPauseActiveObject(bool _is_pause)
    {
        if (null != PauseActiveList)
        {
            PauseActiveList.SetPauseActiveList(_is_pause);
        }
    }

    void SetPauseImage(bool _is_pause)
    {
        if (null != buttonImage)
        {
            if (true == _is_pause)
            {
                // While paused the button shows the play sprite, meaning pressing it resumes.
                buttonImage.sprite = playSprite;
            }
            else
            {
                buttonImage.sprite = pauseSprite;
            }
        }
    }

    void SetVisible_PlayStateObject(bool _is_on)
    {
        if(null != playStateObjList)
        {
            int count = playStateObjList.Count;
            for (int i = 0; i < count; i++)
            {
                // Entries are not null-checked; a destroyed object in the list throws here.
                playStateObjList[i].SetActive(_is_on);
            }
        }
    }

    void SetVisible_PauseStateObject(bool _is_on)
    {
        if(null != pauseStateObjList)
        {
            int count = pauseStateObjList.Count;
            for (int i = 0; i < count; i++)
            {
                pauseStateObjList[i].SetActive(_is_on);
            }
        }
    }

    /// <summary>
    /// 일시정지/재개: 시간 배율을 멈추고(0) 버튼 그림과 상태별 오브젝트를 바꾼 뒤 알린다.
    /// </summary>
    public void SetPause(bool _is_pause)
    {
        _isPause = _is_pause;
        Time.timeScale = _is_pause ? 0.0f : 1.0f;

        SetPauseImage(_is_pause);
        SetVisible_PlayStateObject(!_is_pause);
        SetVisible_PauseStateObject(_is_pause);
        SetPauseActiveObject(_is_pause);

        if (null != eventChangePause)
            eventChangePause(_is_pause);
    }
}

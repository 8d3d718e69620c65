using GDS_ClientDefine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 캐릭터슬롯 UI 제어
///
/// - ActorSlot의 상속받아 UI 기능확장
/// - 캐릭터의 이름, 사망여부, 필요 티어, 보스업적여부 등의  UI 제어
/// - 자신의 UI 순번 표기
/// </summary>
public class ActorSlotUI : ActorSlot
{
    public Text         ActorNeme;                              ///< 캐릭터 이름
    public GameObject   textBoss;                               ///< "업적 보스 텍스트"
    public GameObject   bossBorder;                             ///< "업적 보스 보더"
    public GameObject   deadImage;                              ///< 캐릭터 사망 UI
    public GameObject   changeImage;                            ///< 캐릭터 출전 교체
    public ActorGradeUI needGradeUI;                            ///< 캐릭터의 필요 티어 정보 UI (제작과 진화)
    public GameObject   selectLeaderSkill;                      ///< 리더스킬 등록 확인

    [SerializeField]
    private Text ActorCount;                              ///< 캐릭터 보유 숫자 (편성에서 사용)
    [SerializeField]
    private bool isCountX = false;

    /// <summary>
    /// 캐릭터 이름을 제어 한다.
    /// </summary>
    /// <param name="_str"> 캐릭터 이름 </param>
    public void SetActorName(string _str)
    {
        if (null != ActorNeme)
        {
            ActorNeme.text = _str;
        }
    }

    /// <summary>
    /// 캐릭터 보유숫자를 제어 한다.
    /// </summary>
    /// <param name="_iCount"> 캐릭터 보유 숫자 </param>
    public void SetActorCount(int _iCount)
    {
        if (null != ActorCount)
        {
            // In "x" mode a count of 1 is hidden and only 2 or more is shown; otherwise any
            // positive count is shown.
            bool active = isCountX ? _iCount > 1 : _iCount > 0;
            SetActive(ActorCount.gameObject, active);

            // The text is updated even while hidden, so it is already correct when the object is
            // shown again.
            ActorCount.text = isCountX ? string.Format("x{0}", _iCount) : _iCount.ToString();
        }
    }

    /// <summary>
    /// 캐릭터의 필요한 티어를 제어 한다.
    /// </summary>
    /// <param name="_grade"> 필요한 티어 </param>
    public void SetNeedGrade(int _grade)
    {
        if (null != needGradeUI)
        {
            // A required grade of 0 hides the UI; the grade is still passed to SetGrade with awake
            // level -1.
            bool active = (0 != _grade) ? true : false;
            SetActive(needGradeUI.gameObject, active);

            needGradeUI.SetGrade(_grade, -1, false);
        }
    }

    /// <summary>
    /// 슬롯보더 타입에 따른 UI를 제어 한다. (보스업적)
    /// </summary>
    /// <param name="_type"> 슬롯보더 타입 </param>
    public void SetBorderType(ESlotBorderType _type)
    {
        // Only eBoss shows the boss border and label; any other type hides both.
        bool active = (ESlotBorderType.eBoss == _type) ? true : false;
        SetActive(bossBorder, active);
        SetActive(textBoss, active);
    }

    /// <summary>
    /// 사망 UI 제어
    /// </summary>
    /// <param name="_active"> 활성 여부 </param>
    public void SetDeadImg(bool _active)
    {
        SetActive(deadImage, _active);
    }

    public void SetChangeImg(bool _active)
    {
        SetActive(changeImage, _active);
    }

    /// <summary>
    /// 캐릭터 사망여부 제어
    /// </summary>
    /// <returns> 캐릭터 사망여부</returns>
    public bool IsDead()
    {
        // Death state is read from the dead image's visibility, so it is false whenever that image
        // is not assigned.
        return (null != deadImage && deadImage.activeSelf) ? true : false;
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        // Resets the boss, dead and swap markers that the base Clear does not know about.
        SetBorderType(ESlotBorderType.eNomal);

        SetDeadImg(false);
        SetChangeImg(false);
    }

    /// <summary>
    /// 리더스킬을 선택한 상태인지?
    /// </summary>
    /// <param name="_active"> 활성 여부 </param>
    public void SetLeaderSkill(bool _active)
    {
        if (null != selectLeaderSkill)
        {
            SetActive(selectLeaderSkill, _active);
        }
    }
}

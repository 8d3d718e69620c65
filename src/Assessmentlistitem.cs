/*
 * Draws one comment row of the hero comment list and turns its buttons into AssessmentMgr requests
 * keyed by that comment's communityUid. Init must run before any click handler, since each one
 * reads the stored AssessmentData.
 */
using ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 평판 데이터
/// </summary>
public class Assessmentlistitem : MonoBehaviour
{
    private AssessmentData _AssessmentData;
    private Actorassessment _actorassessment;

     public Text text_Comment;
     public Text text_UserName;
     public Text text_level;
     public Text Text_likeCount;
     public GameObject goBest;
     public GameObject goRecommand;
    public RectTransform _RectTransform;
    public GameObject Removebtn;
    public GameObject noticebtn;

    private string nickname = string.Empty;
    private int heroid = 0;
    private int Teamlevel = 0;

    private bool IsWritten = false;

    public AssessmentData ItemAssessmentData
    {
        get { return _AssessmentData; }
    }

    /// <summary>
    /// A null item leaves the row showing whatever it was last given.
    /// </summary>
    public void Init(Actorassessment assessment, AssessmentData _assessmentItem, int HeroId)
    {
        if (null != _assessmentItem)
        {
            _AssessmentData = _assessmentItem;

            goBest.SetActive(_assessmentItem.best_comment);

            text_Comment.text = _AssessmentData.comments;

            Text_likeCount.text = Helper_Account.ConvertGoodsNumber(_AssessmentData.recommandCount);

            // Rich text is turned on only when the formatted count contains "color"; the level
            // text below follows the same rule.
            if (Text_likeCount.text.Contains("color"))
            {
                Text_likeCount.supportRichText = true;
            }
            else
            {
                Text_likeCount.supportRichText = false;
            }
            
            nickname = _AssessmentData.nickname;
            text_UserName.text = nickname;

            if (_AssessmentData.visibility)
            {
                _RectTransform.gameObject.SetActive(true);
                // The name underline is shown only for visible comments, sized to the name's
                // preferred width with a height of 1.
                _RectTransform.sizeDelta = new Vector2(text_UserName.preferredWidth, 1);
            }
            else
            {
                _RectTransform.gameObject.SetActive(false);
            }


            IsWritten = _AssessmentData.written;

            // A row marked written shows the remove button and hides the report button; other rows
            // show the reverse.
            Removebtn.SetActive(_AssessmentData.written);
            noticebtn.SetActive(!_AssessmentData.written);

            goRecommand.SetActive(_AssessmentData.recommanded);
            Teamlevel = _AssessmentData.level;

            text_level.text = Helper_Account.ConvertGoodsNumber(_AssessmentData.level);

            if (text_level.text.Contains("color"))
            {
                text_level.supportRichText = true;
            }
            else
            {
                text_level.supportRichText = false;
            }

            _actorassessment = assessment;

            heroid = HeroId;
        }
    }

    private void Removewritten(bool isOK)
    {
        // Acts only when isOK is true; false does nothing.
        if(isOK)
        {
            AssessmentMgr.Instance.TryHeroCommunity_RemoveComment(_AssessmentData.communityUid);
        }
    }

    private void CrimeReport( bool isOK)
    {
        if (isOK)
        {
            // A uid of 0 is not reported.
            if(_AssessmentData.communityUid == 0)
            {
                return;
            }

            AssessmentMgr.Instance.TryHeroCommunity_CrimeReport(_AssessmentData.communityUid);
        }
    }

    public void OnClick_ActorInfo()
    {
        // Hero details are asked for only when the writer uid and hero id are nonzero and the
        // comment is visible; otherwise the click does nothing.
        if (_AssessmentData.writterUid != 0 && heroid != 0 && _AssessmentData.visibility == true)
        {
            AssessmentMgr.Instance.TryHeroCommunity_HeroInfo(nickname, Teamlevel, _AssessmentData.writterUid, heroid);
        }
    }

    public void OnClick_Recommand()
    {
        AssessmentMgr.Instance.TryHeroCommunity_Recommand(_AssessmentData.communityUid);
    }
}

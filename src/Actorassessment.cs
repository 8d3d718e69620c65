/*
 * Lists, pages and edits the community comments on one hero, inside a sub window opened for the
 * hero currently selected. Opening subscribes five handlers to static AssessmentMgr events and
 * asks for page 0, and closing removes the same five. Requests go out through
 * AssessmentMgr.Instance, and each reply handler rewrites assessmentDatas, the one list the scroll
 * view draws from through OnUpdateItemSlot. Pages are appended with duplicate comments dropped. A
 * "more" item under the list is shown only after a page that still holds at least 10 new comments.
 * AssessmentData_Compare orders comments with best ones last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;
using UnityEngine;
using GDS_ClientDefine;
using UnityEngine.UI;

public class Actorassessment : SubWindow
{
    public ScrollContent_AssessmentUI contentActorList;
    //영웅 슬롯
    public ActorSlotUI _ActorSlotUi;
    //정렬 룰
    public ProtoDefine.GameProtocol.C2S_HeroCommunity_List.OrderType OrderType;
    /// <summary>
    /// Sort order the loaded comments were fetched in; when a reply arrives under a different
    /// OrderType, the loaded comments are dropped before the new page is added.
    /// </summary>
    private ProtoDefine.GameProtocol.C2S_HeroCommunity_List.OrderType previousOrderType;
    public static bool IsAssessmentOpen = true;
    public Toggle toggle_Visiuable;
    public InputField Text_Comment;
    public ActorInfoExtendTooltipUI _ActorInfoTooltip;//이넘은 글 클릭시 나타나는 툴팁
    public RectTransform _assessmentlistitem;
    public List<Image> CheckImages;
    private int actorId;
    /// <summary>
    /// Serial id of the selected hero; when it is 0, a written comment is always sent as not
    /// visible, whatever the toggle shows.
    /// </summary>
    private ulong actorserialId;
    private int PageNumber = 0;
    private ActorData actorData;
    /// <summary>
    /// Content height after the last growth made by ContentAddPage, used to tell whether the
    /// content already has room for the "more" item.
    /// </summary>
    private float SizeContentValue;
    private List<DefHeroCommunityComment> _defCommentList = new List<DefHeroCommunityComment>();
    /// <summary>
    /// Comments shown, in load order; every reply handler edits this list and then redraws through
    /// ListupHasItems.
    /// </summary>
    private List<AssessmentData> assessmentDatas = new List<AssessmentData>();
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.assessment;
    }

    #region .. implement interface .. 
    protected override void InitWindow()
    {
    }

    /// <summary>
    /// Shows the comments of the hero selected in the hero info window: listens to the comment
    /// replies while open and asks for the first page.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        // The hero comes from ActorDataMgr's selection, so it must be set before this window
        // opens.
        actorData = ActorDataMgr.Instance.selectedActorData;
        actorId = actorData.actorID;
        actorserialId = actorData.actorSerialID;
        _ActorSlotUi.Init(actorData);

        contentActorList.eventItemUpdate = OnUpdateItemSlot;

        // Each handler added here is removed in OnProcess_Close; these are static events, so a
        // missing removal would keep calling this window after it closes.
        AssessmentMgr.eventactionHeroCommunityList += SetCommunityList;
        AssessmentMgr.eventactionHeroCommunityRemove += SetRemoveCommunity;
        AssessmentMgr.eventactionHeroDetailInfo += SetHeroDefailInfo;
        AssessmentMgr.eventactionHeroCommnuntyRecommand += SetHeroCommunityRecommand;
        AssessmentMgr.eventactionHeroCommnuntyWriteAble += SetWriteComment;

        PageNumber = 0;
        assessmentDatas.Clear();
        SendCommunityList(PageNumber);

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        AssessmentMgr.eventactionHeroCommunityList -= SetCommunityList;
        AssessmentMgr.eventactionHeroCommunityRemove -= SetRemoveCommunity;
        AssessmentMgr.eventactionHeroDetailInfo -= SetHeroDefailInfo;
        AssessmentMgr.eventactionHeroCommnuntyRecommand -= SetHeroCommunityRecommand;
        AssessmentMgr.eventactionHeroCommnuntyWriteAble -= SetWriteComment;

        yield return null;
    }
    #endregion .. implement interface ..

    #region .. member methods ..
    public void ListupHasItems()
    {
        if (false == contentActorList.isActiveAndEnabled)
            return;

        contentActorList.TryListUpdate(assessmentDatas.Count);
    } // end ListupHasItems()

    /// <summary>
    /// 스크롤뷰 UI 갱신
    /// </summary>
    private void OnUpdateItemSlot(int runeIdx, Assessmentlistitem _instance)
    {
        // Fills one recycled row: an index inside the data gets that comment, an index past the
        // end hides the row, and a null entry leaves the row as it was.
        if (null != assessmentDatas)
        {
            if (runeIdx < assessmentDatas.Count)
            {
                var _rune = assessmentDatas[runeIdx];   // 아이템 데이터
                if (null != _rune)
                {
                    _instance.Init(this, _rune, actorId);
                }
            }
            else
            {
                _instance.gameObject.SetActive(false);
            }
        }
    } // end OnUpdateItemSlot
    #endregion .. member methods ..

    #region ..communication..

    /// <summary>
    /// 리스트 요청
    /// </summary>
    /// <param name="DefCommentList"></param>
    private void SetCommunityList(List<DefHeroCommunityComment> DefCommentList)
    {
        // A reply carrying the same list object as the last one is ignored.
        if (_defCommentList == DefCommentList)
            return;

        // Hides the "more" item first; it is shown again at the end only if this page was full.
        ContentAddPage(false);

        _defCommentList = DefCommentList;

        int Count = _defCommentList.Count;

        // When the sort order changes or page 0 is loaded again, the loaded data is cleared so the
        // pages of the two orders do not mix.
        if(previousOrderType != OrderType || PageNumber == 0)
        {
            // Example: Recent pages 0 and 1 are loaded, then the Recommand toggle asks for page 0;
            // the reply clears both pages before its comments are added.
            previousOrderType = OrderType;
            assessmentDatas.Clear();
        }
        List<AssessmentData> newassessmentDatas = new List<AssessmentData>();

        for( int i = 0; i < Count; i ++)
        {
            if(null != _defCommentList[i])
            {
                AssessmentData data = new AssessmentData();

                data.InitData(_defCommentList[i].communityUid, _defCommentList[i].nickname, _defCommentList[i].level, _defCommentList[i].best_comment,
                    _defCommentList[i].recommanded, _defCommentList[i].visibility, _defCommentList[i].bundleId, _defCommentList[i].comments, _defCommentList[i].recommandCount, _defCommentList[i].written, _defCommentList[i].writerUid);

                newassessmentDatas.Add(data);
            }
        }

        if (assessmentDatas.Count == 0)
        {
            assessmentDatas.AddRange(newassessmentDatas);
        }
        else
        {
            // Drops each new comment whose communityUid is already loaded, so a page that overlaps
            // the previous one does not show rows twice; j fixes the loaded count while k walks
            // it.
            for (int j = assessmentDatas.Count, k = 0; k < j; ++k)
            {
                for (int i = newassessmentDatas.Count - 1; i >=0; --i)
                {
                    if (assessmentDatas[k].communityUid == newassessmentDatas[i].communityUid)
                    {
                        newassessmentDatas.RemoveAt(i);
                    }
                }
            }

            assessmentDatas.AddRange(newassessmentDatas);
        }

        // 가져온 리스트 업데이트
        ListupHasItems();

        // The count is taken after duplicates are removed: a reply of 10 with 2 already loaded
        // leaves 8, and the "more" item stays hidden.
        if( newassessmentDatas.Count >= 10)
        {
            ContentAddPage(true);
        }
        else
        {
            ContentAddPage(false);

        }
    }

    /// <summary>
    /// 삭제 요청
    /// </summary>
    /// <param name="_UlongID"></param>
    private void SetRemoveCommunity(ulong _UlongID)
    {
        int datacount = assessmentDatas.Count;

        AssessmentData removedata = new AssessmentData();

        // Walks from the end, so with repeated uids the match kept is the one at the lowest index;
        // Remove then drops that object.
        for (int i = datacount -1; i >= 0; --i)
        {
            if(_UlongID == assessmentDatas[i].communityUid)
            {
                removedata = assessmentDatas[i];
            }
        }

        assessmentDatas.Remove(removedata);

        ListupHasItems();
    }

    /// <summary>
    /// 영웅 정보 요청
    /// </summary>
    /// <param name="nickName"></param>
    /// <param name="_Teamlevel"></param>
    /// <param name="heroDetail"></param>
    private void SetHeroDefailInfo(string nickName, int _Teamlevel, DefHeroDetail heroDetail)
    {
        BattleActorData data = new BattleActorData();
        data.InitData(heroDetail, 0, null);

        _ActorInfoTooltip.TooltipOpen();
        _ActorInfoTooltip.InitBattleActorData(nickName, _Teamlevel, data);
    }

    /// <summary>
    /// 추천정보 달기
    /// </summary>
    /// <param name="uCommunityUlong"></param>
    /// <param name="recommandCount"></param>
    private void SetHeroCommunityRecommand(ulong uCommunityUlong, int recommandCount)
    {
        int relistLength = assessmentDatas.Count;

        for ( int i = 0; i < relistLength; i++)
        {
            // Every loaded entry with the uid takes the server count and flips its recommended
            // flag, so one reply turns the mark on and the next turns it off.
            if(assessmentDatas[i].communityUid == uCommunityUlong)
            {
                assessmentDatas[i].recommandCount = recommandCount;
                assessmentDatas[i].recommanded = !assessmentDatas[i].recommanded;
            }
        }

        ListupHasItems();
    }

    /// <summary>
    /// 글쓰기 완료: 첫 페이지부터 다시 요청
    /// </summary>
    private void SetWriteComment(ulong _hero_uid, bool _visibility, string _comment)
    {
        // The reply's arguments are not read; the list is cleared and fetched again from page 0 so
        // the new comment appears in its place in the order.
        PageNumber = 0;
        assessmentDatas.Clear();
        SendCommunityList(PageNumber);
    }

    public void OnClick_WriteAble()
    {
        bool visibility = false;
        if (actorserialId != 0)
        {
            visibility = toggle_Visiuable.isOn;
        }
        else
            visibility = false;

        List<ulong> _preCommunityUlongID = new List<ulong>();

        if (assessmentDatas.Count > 0)
        {
            int Datacount = assessmentDatas.Count;

            AssessmentData preassessmentData = new AssessmentData();

            // Only under Recent order is the first comment that is not best picked; under
            // Recommand order, or when all are best, the uid of a new blank AssessmentData is
            // sent.
            if (OrderType == C2S_HeroCommunity_List.OrderType.Recent)
            {
                for (int i = 0; i < Datacount; ++i)
                {
                    if (assessmentDatas[i].best_comment == false)
                    {
                        preassessmentData = assessmentDatas[i];
                        break;
                    }
                }
            }

            _preCommunityUlongID.Add(preassessmentData.communityUid);
        }
        else
        {
            _preCommunityUlongID.Add(0);
        }
        
        AssessmentMgr.Instance.TryHeroCommunity_WriteComment(actorserialId, actorId, visibility, Text_Comment.text, _preCommunityUlongID);
    }

    public void OnToggle_Recent(Image _Image)
    {
        OrderType = C2S_HeroCommunity_List.OrderType.Recent;
        // Page 0 makes the reply replace the loaded list; the list itself is not cleared until
        // that reply comes.
        PageNumber = 0;
        CheckImageOnOff(_Image);
        SendCommunityList(PageNumber);
    }

    public void OnToggle_Recommand(Image _Image)
    {
        OrderType = C2S_HeroCommunity_List.OrderType.Recommand;
        PageNumber = 0;
        CheckImageOnOff(_Image);
        SendCommunityList(PageNumber);
    }

    private void SendCommunityList(int _PageNumber)
    {
        AssessmentMgr.Instance.TryHeroCommunity_List(actorId, (int)OrderType, _PageNumber);
    }

    private void CheckImageOnOff(Image _Image)
    {
        if (null == _Image)
        {
            if (Debug.isDebugBuild)
                Debug.LogErrorFormat("Invaild null -> CheckImageOnOff()");

            return;
        }

        // Turns on only the image passed in, so the check marks act as one group; an image not in
        // CheckImages turns them all off.
        for (int i = 0; i < CheckImages.Count; ++i)
        {
            if (CheckImages[i] != _Image)
            {
                CheckImages[i].enabled = false;
            }
            else
            {
                CheckImages[i].enabled = true;
            }
        }
    }

    private void ContentAddPage(bool _isAddConent)
    {
        RectTransform _content = contentActorList.contentTransform;

        if (null != _assessmentlistitem)
        {
            if (_isAddConent)
            {
                _assessmentlistitem.gameObject.SetActive(true);
                _assessmentlistitem.localPosition = new Vector3(0f, - _content.sizeDelta.y, 0f);

                // Heights are compared after rounding up. Example with an item 80 high: content
                // 1000 and stored 0 put the item at -1000, grow the content to 1080 and store
                // 1080; a later call with content still 1080 moves the item to -1000 instead of
                // growing again.
                if ((int)Math.Ceiling(SizeContentValue) != (int)Math.Ceiling(_content.sizeDelta.y))
                {
                    _content.sizeDelta = new Vector2(_content.sizeDelta.x, _content.sizeDelta.y + _assessmentlistitem.sizeDelta.y);
                    SizeContentValue = _content.sizeDelta.y;
                }
                else
                {
                    _assessmentlistitem.localPosition = new Vector3(0f, -_content.sizeDelta.y + _assessmentlistitem.sizeDelta.y, 0f);
                }
            }
            else
            {
                _assessmentlistitem.gameObject.SetActive(false);
            }
        }
    }

    public void OnClick_PageNumberAdd()
    {
        // Asks for the next page in the current order; SetCommunityList appends the reply.
        ++PageNumber;
        SendCommunityList(PageNumber);
    }
    #endregion ..communication..
}

public sealed class AssessmentData_Compare : IComparer<AssessmentData>
{
    /// <summary>
    /// Best comments rank by recommendCount, highest first, after every comment that is not best.
    /// </summary>
    public int Compare(AssessmentData X, AssessmentData Y)
    {
        // Example: two best comments with counts 5 and 9 give a positive result for X = 5, so 9
        // comes first; two comments that are not best compare as equal.
        if(X.best_comment == true && Y.best_comment == true)
            return Y.recommandCount.CompareTo(X.recommandCount);
        if (X.best_comment == Y.best_comment)
            return 0;
        return X.best_comment ? 1 : -1;
    }
}

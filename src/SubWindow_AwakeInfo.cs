/*
 * Awake info pop-up. On open it shows only the awake info groups made for its parent window type
 * and inits them. It closes itself when another hero is selected, when an awake skill slot opens,
 * or when a tooltip target becomes current, which LateUpdate checks every frame.
 */
using UnityEngine;
using System.Collections;

using ProtoDefine;

public partial class SubWindow_AwakeInfo : SubWindow
{
    public AwakeInfoGroup[] awakeInfoArray;

    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.awakeInfo;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        Init();

        ActorDataMgr.eventSelectedActorData += OnSelectedActorData;
        ActorDataMgr.eventOpenAwakeSkill += OnOpenAwakeSkill;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ActorDataMgr.eventSelectedActorData -= OnSelectedActorData;
        ActorDataMgr.eventOpenAwakeSkill -= OnOpenAwakeSkill;

        yield return null;
    }

    private void CloseAwakeInfo()
    {
        // Null entries are skipped.
        for(int i = 0, count = awakeInfoArray.Length; i < count; ++i)
        {
            if(null != awakeInfoArray[i])
            {
                UIMgr.SetActive(awakeInfoArray[i].gameObject, false);
            }
        }
    }

    private void OnOpenAwakeSkill(ActorData _actor_data, int _open_awake_skill_index)
    {
        CloseWindow();
    }

    private void OnSelectedActorData(ActorData _actor_data)
    {
        CloseWindow();
    }

    private void LateUpdate()
    {
        if(TooltipTargetUI.isCurTooltipTarget)
        {
            CloseWindow();
        }
    }

    /// <summary>
    /// Shows the awake info group made for the window this pop-up was opened over.
    /// </summary>
    private void Init()
    {
        CloseAwakeInfo();

        for(int i = 0, count = awakeInfoArray.Length; i < count; ++i)
        {
            AwakeInfoGroup group = awakeInfoArray[i];
            // Several groups may match one parent type; each one is shown and inited.
            if(null != group && group.openWindowType == parentType)
            {
                UIMgr.SetActive(group.gameObject, true);
                group.Init();
            }
        }
    }
}

/*
 * Keeps a skill's cooldown as a stack of attack counts: normal attacks raise CurrStack, and the
 * skill is ready when it reaches MaxStack. Before the first use, MaxStack comes from the script's
 * ReadyAttackCount; after UseSkill it comes from RechargeAttackCount plus the owner's cooldown
 * abilities. Extra max stack from IncreaseMaxStack survives uses but is cleared by ResetStack. An
 * inactive skill ignores stack changes, apart from IncreaseCurStack and IncreaseMaxStack, and
 * never reports a full stack.
 */
using GDS_ClientDefine;

/// <summary>
/// 스킬 스택 및 정보관리
/// </summary>
public class SkillInfo
{
    public SkillInfo(Actor _owner, bool _isActivated, GDS_Skill _script, ANIM_STATE _eAnimState, SkillFrom _skillFrom)
    {
        owner = _owner;
        IsActivated = _isActivated;
        Script = _script;
        AnimState = _eAnimState;
        this.skillFrom = _skillFrom;

        // Also arms the first-use state, so a new activated skill starts at 0 of ReadyAttackCount.
        ResetStack();
    }


    public bool IsActivated { get; private set; }
    public GDS_Skill Script { get; private set; }
    public ANIM_STATE AnimState { get; private set; }
    public SkillFrom skillFrom { get; private set; }

    public int CurrStack { get; private set; }
    public int MaxStack { get; private set; }



    public bool IsFillStack 
    {
        get 
        {
            // With MaxStack 3, the stack is full after three IncreaseNormalAttackCount calls from
            // 0.
            return (IsActivated) ? (CurrStack >= MaxStack) : false; 
        }
    }

    public bool IsActivatedActiveSkill = false;

    private int _addMaxStack = 0;
    private Actor owner;

    public void InitDefaultActiveStack(int _value)
    {
        if (IsActivated == false) { return; }
        CurrStack = _value;
    }

    public void IncreaseNormalAttackCount()
    {
        if (IsActivated == false) { return; }
        CurrStack++;
        CheckForceFullStack();
    }

    /// <summary>
    /// 현재 쿨타임 증가(파라미터 혹은 스킬카운팅 리셋에 의존하는 쿨타임들에만 영향)
    /// </summary>
    public void IncreaseCurStack(int addCurStack)
    {
        // Not gated on IsActivated, unlike the other stack changes.
        CurrStack += addCurStack;
    }

    /// <summary>
    /// 최대 쿨타임 증가
    /// </summary>
    public void IncreaseMaxStack(int addMaxStack)
    {
        _addMaxStack += addMaxStack;
        RefreshMaxStack();
    }
    
    public void ResetStack()
    {
        if (IsActivated == false) { return; }
        isUsedFirstFire = true;
        CurrStack = 0;
        
        _addMaxStack = 0;
        RefreshMaxStack();
    }
    
    bool isUsedFirstFire;

    public void UseSkill()
    {
        if(IsActivated == false) {return;} 

		if (isUsedFirstFire)
		{
			isUsedFirstFire = false;
        }

        // Every use empties the stack and switches MaxStack to the recharge rule until ResetStack
        // runs.
        CurrStack = 0;
		RefreshMaxStack();
	}

	private void RefreshMaxStack()
	{
        if (isUsedFirstFire)
        {
            MaxStack = Script.ReadyAttackCount + _addMaxStack;
        }
        else
        {
            // Reads owner abilities, so owner must be set once the skill has been used.
            int maxSkillCooltimeAbilValue = (int)this.owner.actorAbility.GetAbil(GDE_AbilityType.AddMaxSkillCooltime);
            int maxActiveSkillCooltimeAbilValue = ( GDE_SkillType.Active == this.Script.SkillType ) ? (int)this.owner.actorAbility.GetAbil(GDE_AbilityType.AddMaxActiveSkillCooltime) : 0;
            // RechargeAttackCount 3, AddMaxSkillCooltime -1, an active skill with
            // AddMaxActiveSkillCooltime -2 and no extra give 0, which the floor below lifts to 1.
            MaxStack = Script.RechargeAttackCount + maxSkillCooltimeAbilValue + maxActiveSkillCooltimeAbilValue + _addMaxStack;

            if (Script.SkillType == GDE_SkillType.PassiveProc) //신규 발동형 패시브는 재사용대기시간이 0으로 설정할 수 있도록 함.
            {
                if (MaxStack < 0) { MaxStack = 0; }
            }
            else
            {
                // Every other skill type needs at least one attack between uses.
                if (MaxStack < 1) { MaxStack = 1; }
            }
        }

        CheckForceFullStack();
	}

    void CheckForceFullStack()
    {
    }
}

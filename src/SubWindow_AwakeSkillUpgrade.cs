/*
 * Sub-window that upgrades the selected hero's awake skill to its next grade. The caller fills the
 * static data with the current and next skill. Opening draws the slot, the next skill's text, the
 * gold cost and the materials, and subscribes to the grade-change and animation-end events, which
 * closing removes. A click locks the listed buttons and asks ActorDataMgr for the upgrade. A grade
 * change then plays the slot animation, and the animation end unlocks the buttons and redraws the
 * window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class SubWindow_AwakeSkillUpgrade : SubWindow
{
	public struct AwakeSkillUpgradeData
	{
		public int index;
		public GDS_ClientDefine.GDS_Skill skillScript;
		public int awakeGrade;
		public GDS_ClientDefine.GDS_Skill nextSkillScript;
		public int nextAwakeGrade;
		
		public void SetData(GDS_ClientDefine.GDS_Skill _script, int _grade, GDS_ClientDefine.GDS_Skill _next_script, int _next_grade,int _index)
		{
			skillScript = _script;
			awakeGrade = _grade;
			nextSkillScript = _next_script;
			nextAwakeGrade = _next_grade;		
			index = _index;
		}
	}
	
	/// <summary>
	/// The static payload read by every redraw, so it must be set before the window opens.
	/// </summary>
	public static AwakeSkillUpgradeData data;
	
	public LobbyAwakeSkillSlot awakeSkill;
	public Text optionTitle;
	public LocalizeString optionDesc;
	public Text upgradeCost;
	public Animator slotAni;

    /// <summary>
    /// Material slots; only the first two can ever be filled.
    /// </summary>
    public RuneIngredientUI[] ingredientArray;
    /// <summary>
    /// These buttons are locked while an upgrade request is pending.
    /// </summary>
    public Button[] disableButtonArray;


	protected override SubWindowType GetWindowType ()
	{
		return SubWindowType.awakeSkillUpgrade;
	}
	
	protected override void InitWindow ()
	{
	}
	
	protected override IEnumerator OnProcess_Open ()
	{
        Init();

        ActorDataMgr.eventChangedAwakeSkillGrade += OnChangedAwakeSkillGrade;
		ActorDataMgr.eventEndAwakeEnchantAni += OnEndAwakeEnchantAni;

		yield return null;
	}
	
	protected override IEnumerator OnProcess_Close ()
	{
		ActorDataMgr.eventChangedAwakeSkillGrade -= OnChangedAwakeSkillGrade;
		ActorDataMgr.eventEndAwakeEnchantAni -= OnEndAwakeEnchantAni;

        yield return null;
	}
	
	void OnChangedAwakeSkillGrade(ActorData _actor_data)
	{
		// The trigger name must match a parameter in slotAni's controller.
		if(null != slotAni)
			slotAni.SetTrigger("PlayAni");
	}

    private void NotifyMsg_MaxEnchant(bool _ok)
    {
        // Message box callback that closes the window whatever the answer.
        CloseWindow();
    }

    void SetInteractableDisableArray(bool _enable)
    {
        if (null != disableButtonArray)
        {
            int length = disableButtonArray.Length;
            for (int i = 0; i < length; ++i)
            {
                if (null != disableButtonArray[i])
                {
                    disableButtonArray[i].interactable = _enable;
                }
            }
        }
    }

    /// <summary>
    /// Each step reads the static data or the currently selected hero, so a redraw reflects both as
    /// they are now.
    /// </summary>
    void Init()
    {
        SetAwakeSkillSlot();
        SetTooltip();
        SetUpgradeCost();
        SetIngredient();
    }

	void SetAwakeSkillSlot()
	{
        // Without a current skill, the slot keeps whatever it showed before.
        if (null == data.skillScript)
            return;

		if(null!=awakeSkill)
		{
            awakeSkill.Init(data.index, data.skillScript, data.awakeGrade, true, false);
		}
	}

    IEnumerator OnProcess_LayoutGroup()
    {
        // Waits one frame so the grid can lay out the shown slots, then disables it, leaving the
        // children where it put them.
        yield return null;
        SetEnableLayoutGroup(false);
    }

    void SetEnableLayoutGroup(bool _isEnable)
    {
        // The grid is looked up on the first slot's parent.
        if (0 < ingredientArray.Length && null != ingredientArray[0])
        {
            GridLayoutGroup group = ingredientArray[0].transform.parent.GetComponent<GridLayoutGroup>();
            if (null != group)
            {
                group.enabled = _isEnable;
            }
        }   
    }

    /// <summary>
    /// The upgrade row of the selected hero's element and base grade, or null.
    /// </summary>
    GDS_ClientDefine.GDS_AwakeSkillUpgrade FindUpgrade()
    {
        ActorData actor_data = ActorDataMgr.Instance.selectedActorData;
        if (null == actor_data || null == actor_data.actorScript)
            return null;

        // Linear scan in which the first row matching both element and base grade wins, so later
        // duplicates are ignored.
        foreach (GDS_ClientDefine.GDS_AwakeSkillUpgrade upgrade in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_AwakeSkillUpgradeMgr>().DataList.Values)
        {
            if (upgrade.ActorElement == actor_data.actorElement && upgrade.BaseGrade == actor_data.actorScript.BaseGrade)
                return upgrade;
        }
        return null;
    }

    /// <summary>
    /// The skill the upgrade gives: its name and description.
    /// </summary>
    void SetTooltip()
    {
        // Falls back to the current skill when there is no next one.
        GDS_ClientDefine.GDS_Skill next_skill = (null != data.nextSkillScript) ? data.nextSkillScript : data.skillScript;
        if (null == next_skill)
            return;

        if (null != optionTitle)
            optionTitle.text = LocalizeMgr.GetLocalizeString(next_skill.InName);

        if (null != optionDesc)
            optionDesc.SetLocaleKey(string.Format("{0}_tooltip", next_skill.InName));
    }

    void SetUpgradeCost()
    {
        GDS_ClientDefine.GDS_AwakeSkillUpgrade upgrade = FindUpgrade();
        if (null != upgradeCost)
            upgradeCost.text = Helper_Account.ConvertGoodsNumber((null != upgrade) ? upgrade.UpgradePrice : 0);
    }

    /// <summary>
    /// The two materials with the count held and the count needed.
    /// </summary>
    void SetIngredient()
    {
        GDS_ClientDefine.GDS_AwakeSkillUpgrade upgrade = FindUpgrade();
        if (null == upgrade || null == ingredientArray)
            return;

        int[] material_ids = { upgrade.MaterialID1, upgrade.MaterialID2 };
        int[] material_counts = { upgrade.MaterialCount1, upgrade.MaterialCount2 };

        // The grid is turned back on so it can place the slots shown below, then turned off again
        // next frame.
        SetEnableLayoutGroup(true);
        for (int i = 0; i < ingredientArray.Length; ++i)
        {
            if (null == ingredientArray[i])
                continue;

            // Slot i shows material i only if that id is above 0. Slots from index 2 on are always
            // hidden.
            bool is_active = (i < material_ids.Length && 0 < material_ids[i]);
            UIMgr.SetActive(ingredientArray[i].gameObject, is_active);
            if (is_active)
            {
                GDS_ClientDefine.GDS_Item item_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Item>(material_ids[i]);
                // Shows the icon (an empty path if the item row is missing), the count held and
                // the count needed.
                ingredientArray[i].SetIngrdient((null != item_script) ? item_script.IconPath : string.Empty, ItemInfoMgr.Instance.GetItemCount(material_ids[i]), material_counts[i]);
            }
        }
        StartCoroutine(OnProcess_LayoutGroup());
    }

    /// <summary>
    /// When the upgrade animation ends the buttons work again and the window shows the new grade.
    /// </summary>
    void OnEndAwakeEnchantAni(bool _is_success)
    {
        // Runs whatever the success flag says, since the flag is not read.
        SetInteractableDisableArray(true);
        Init();
    }

    /// <summary>
    /// Button: upgrades the awake skill to its next grade; at the last grade a notice closes the
    /// window.
    /// </summary>
    public void OnClickUpgrade()
    {
        ActorData actor_data = ActorDataMgr.Instance.selectedActorData;
        if (null == actor_data)
            return;

        // No next skill means the top grade, so the notice leads to NotifyMsg_MaxEnchant, which
        // closes the window.
        if (null == data.nextSkillScript)
        {
            Helper_MsgBox.ShowAsk((int)ActionCode.Actor.AwakeSkillSet, NotifyMsg_MaxEnchant, true);
            return;
        }

        GDS_ClientDefine.GDS_AwakeSkillUpgrade upgrade = FindUpgrade();
        int price = (null != upgrade) ? upgrade.UpgradePrice : 0;
        // Not enough gold returns silently, leaving the buttons enabled.
        if (CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold) < price)
            return;

        // The buttons stay locked until OnEndAwakeEnchantAni runs.
        SetInteractableDisableArray(false);
        // Sends the slot index, the next skill's id, the next grade and the price that was
        // checked.
        ActorDataMgr.Instance.TrySetAwakeSkill(actor_data, data.index, data.nextSkillScript.ID, data.nextAwakeGrade, price);
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class RewardWindow : MainWindow
{
	// 경험치바 초기 표현량
	private const float EXP_BAR_VALUE = 1.0f;

	/// <summary>
	/// The first rune reward shown after a battle waits a moment before its buttons (RuneRewardEquip).
	/// </summary>
	public static bool firstRuneView = true;

	// 하단 대화 UI
	public BattleResultUI resultUI;

	// 등급
	public ActorGradeUI mapGrade;

	// 전투에 소모한 시간
	public CombatTimeUI combatTimeUI;

	//팀 레벨
    public Text teamLevelText;
    public Text GetExpText;
    public LocalizeString teamNextExpText;
    public ExpBarUI teamExpBar;
    public RewardActorTeam rewardActorTeam;

	public RewardListUI rewardListUI;

	public PackageBuffGroup buffGroupUI;

	public TooltipData_TitleDesc gradeTooltip;
	public RewardButtonGroup rewardBtnGroup;

	public GameObject TutorialGameObject_1;
	
	public GameObject TutorialGameObject_2;

	// 진행 프로세스
	private System.Collections.IEnumerator _process;

	// 알아서 반복
	private bool _tryRepeatBattle;
	private IEnumerator _RepeatBattleProcess;
	[SerializeField]
	private GameObject[] EndlessTower_InactiveObj;
	
	//알아서 반복 프로세스 대기
	public float repeatBattleWaitValue = 3f;

	protected override WindowType GetWindowType()
	{
		return WindowType.winReward;
	}

	protected override void InitWindow()
	{
	}

	/// <summary>
	/// Shows the result of the battle that just ended: win or lose and the rewards of the finish
	/// answer.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		UIMgr.eventOpenSubWindow += OnOpenSubWindow;

		BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
		if (resultUI != null && handle != null)
		{
			resultUI.Init(handle.lastBattleFinishType);
		}

		if (rewardListUI != null)
		{
			rewardListUI.Init();
		}

		SetTeamExp(handle);

		// The tutorial objects are shown a frame later, after the opening work is done.
		StartCoroutine(OnProcess_BeginTutorial());
		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		// Unsubscribed here so a closed window never reacts to later sub-window events.
		UIMgr.eventOpenSubWindow -= OnOpenSubWindow;

		if (rewardListUI != null)
		{
			rewardListUI.Clear();
		}

		// 실행중인 프로세스가 있다면 해제한다.
		if (_process != null)
		{
			StopCoroutine(_process);
			_process = null;
		}

		CloseLevelUPEffect();
		yield return null;
	}

	/// <summary>
	/// 팀 레벨, 이번 전투에서 얻은 경험치, 다음 레벨까지 남은 경험치와 경험치 바 (TeamExp 표의 레벨별 시작 경험치).
	/// </summary>
	private void SetTeamExp(BattleHandle _handle)
	{
		int level = AccountMgr.Instance.level, exp = AccountMgr.Instance.exp, min_exp = 0, max_exp = 0, get_exp = 0;
		foreach (GDS_ClientDefine.GDS_TeamExp row in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_TeamExpMgr>().DataList.Values)
		{
			if (row.TeamLevel == level) min_exp = row.Exp;
			if (row.TeamLevel == level + 1) max_exp = row.Exp;
		}
		if (null != _handle)
			foreach (BattleRewardInfo reward in _handle.battleReward.rewardList)
				if (GDE_RewardType.TeamExp == reward.rewardType) get_exp += reward.value;

		if (null != teamLevelText) teamLevelText.text = level.ToString();
		if (null != GetExpText) GetExpText.text = get_exp.ToString();
		if (null != teamNextExpText) teamNextExpText.SetParam(System.Math.Max(0, max_exp - exp).ToString());
		if (null != teamExpBar) teamExpBar.Init(level, exp, min_exp, max_exp);
	}

	/// <summary>
	/// Leaving the result returns to the lobby.
	/// </summary>
	protected override void OnEscapeProcess()
	{
		BattleMgr.instance.GotoLobby();
	}

	private void OnOpenSubWindow(SubWindowType _type)
	{
		// Any sub-window opening hides the team level-up effect so it does not show over the
		// sub-window.
		CloseLevelUPEffect();
	}

	private void CloseLevelUPEffect()
	{
		if (null != rewardActorTeam)
		{
			rewardActorTeam.SetActiveLevelUPEffect(false);
		}
	}

	private IEnumerator OnProcess_BeginTutorial()
	{
		yield return null;
		if (TutorialGameObject_1 != null)
			TutorialGameObject_1.gameObject.SetActive(true);
		if (TutorialGameObject_2 != null)
			TutorialGameObject_2.gameObject.SetActive(true);

	}
}

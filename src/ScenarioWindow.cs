/*
 * Runs the adventure main window: on open it lays out the scenario icons, and until it closes it
 * follows difficulty changes from AdventureDataMgr by highlighting the matching difficulty button.
 * Button presses go the other way, mapping index 0–2 to Normal, Hard or Hell and asking
 * AdventureDataMgr to switch. The highlight changes only in OnChangedDiff, not directly from the
 * click.
 */
using UnityEngine;

public partial class ScenarioWindow : MainWindow
{
	//[base]MainWindow
	//[main]ScenarioWindow
	public ScenarioIconGroup iconGroup;
	public GameObject rewardIconImg = null;
	public AdventrueDifficulty[] diffGroup;

	private Animator _diffGroupAnimator;

	protected override WindowType GetWindowType()
	{
		return WindowType.adventure;
	}
	public override LobbyViewType GetLobbyViewType()
	{
		return LobbyViewType.None;
	}

	protected override void InitWindow()
	{
	}

	/// <summary>
	/// Shows the scenario icons and follows the chosen difficulty while open.
	/// </summary>
	protected override System.Collections.IEnumerator OnProcess_Open()
	{
		// Subscribed here and removed in OnProcess_Close, so the handler runs only while the
		// window is open; ScenarioIconGroup listens to the same event to lay out its icons again.
		AdventureDataMgr.eventChangedDiff += OnChangedDiff;
		SetScenarioIcon();
		yield return null;
	}

	protected override System.Collections.IEnumerator OnProcess_Close()
	{
		AdventureDataMgr.eventChangedDiff -= OnChangedDiff;
		yield return null;
	}

	void OnChangedDiff(GDE_DifficultyType _map_type)
	{
		int diffIndex = GetScenarioDiffIndex(_map_type);
		SetSelectDifficultyButton(diffIndex);
	}
	
	/// <summary>
	/// 난이도 버튼 (0 보통, 1 어려움, 2 지옥).
	/// </summary>
	public void OnClickDifficulty(int _index)
	{
		GDE_DifficultyType diffType = GetScenarioDiffType(_index);
		// Indexes outside 0–2 map to None and are ignored.
		if(GDE_DifficultyType.None != diffType)
			AdventureDataMgr.Instance.SetDifficulty(diffType);
	}

	private void SetScenarioIcon()
	{
		if(null != iconGroup)
			iconGroup.Init();
	}
	
	private void SetActiveRewardImg(bool _active)
	{
		UIMgr.SetActive(this.rewardIconImg, _active);
	}
	
	private void SetSelectDifficultyButton(int _index)
	{
		// Runs only when there are exactly three buttons; an unknown type gives -1, which
		// deselects all three.
		if(diffGroup.Length == 3)
		{
			bool isActive = false;
			for(int i = 0, cnt = diffGroup.Length; i < cnt; ++i)
			{
				isActive = (_index == i);
				diffGroup[i].SetActive_Select(isActive);
			}
		}
	}

	GDE_DifficultyType GetScenarioDiffType(int _index)
	{
		switch(_index)
		{
		case 0:return GDE_DifficultyType.Normal;
		case 1:return GDE_DifficultyType.Hard;
		case 2:return GDE_DifficultyType.Hell;
		}
		return GDE_DifficultyType.None;
	}

	int GetScenarioDiffIndex(GDE_DifficultyType _type)
	{
		switch(_type)
		{
		case GDE_DifficultyType.Normal:return 0;
		case GDE_DifficultyType.Hard:return 1;
		case GDE_DifficultyType.Hell:return 2;
		}
		return -1;
	}
}

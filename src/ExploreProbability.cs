/*
 * Computes and shows the success chance of the selected exploration for the current exploration
 * team. InitProbability rebuilds the class and element lists from the recommendations and, unless
 * it is called for a recommendation setup, recalculates at once. The calculation also reruns
 * whenever team members change while the component is enabled. The result is kept in _fProb for
 * GetExploreProb, and after every display is hidden it is shown only in the first Probabilities
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class ExploreProbability : MonoBehaviour
{
    public TextProbability[] Probabilities;
    private List<Helper_Explore.ClassProb> ClassProbs = new List<Helper_Explore.ClassProb>();
    private List<Helper_Explore.ElementProb> ElmentProbs = new List<Helper_Explore.ElementProb>();

    private List<GDE_ActorClass> _classLists = new List<GDE_ActorClass>();
    private List<GDE_ActorElement> _elementLists = new List<GDE_ActorElement>();

    private float _fProb = 0;
    
	public void InitProbability(List<GDE_ActorClass> actorClass, List<GDE_ActorElement> actorelement, bool isRecommandSetting = false)
    {
		// A null list leaves the earlier entries of that kind untouched, so either list can be
		// updated on its own.
		if (actorClass != null)
        {
            ClassProbs.Clear();

			int count = actorClass.Count;
            _classLists = actorClass;
            for (int i = 0; i < count; i++)
            {
				// Every entry is created with its first argument set to false.
				ClassProbs.Add(new Helper_Explore.ClassProb(false, actorClass[i]));
            }
        }

		if (actorelement != null)
        {
            ElmentProbs.Clear();

			int count = actorelement.Count;
            _elementLists = actorelement;
            for (int i = 0; i < count; i++)
            {
				ElmentProbs.Add(new Helper_Explore.ElementProb(false, actorelement[i]));
            }
        }

        if (!isRecommandSetting)
        {
            OnChangeCompatProb();
        }
    }

    public float GetExploreProb()
    {
        return _fProb;
    }

    void ClearProbability()
    {
		int count = Probabilities.Length;
		for (int i = 0; i < count; i++)
        {
            Probabilities[i].Clear();
        }
    }

    void OnChangCombatValue()
    {
        OnChangeCompatProb();
    }

    void OnEnable()
    {
        ExploreTeamDataMgr.eventChangedBattleTeamMember += OnChangCombatValue;
       
    }

    void OnDisable()
    {
        ExploreTeamDataMgr.eventChangedBattleTeamMember -= OnChangCombatValue;
      
    }

    /// <summary>
    /// 탐험 팀과 추천 직업/속성으로 성공 확률을 다시 구해 보인다.
    /// </summary>
    void OnChangeCompatProb()
    {
        ClearProbability();

        BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Exploration, 0);
        GDS_ClientDefine.GDS_Explore script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Explore>(ExploreMissionMgr.Instance.selectedExploreId);
        if (null == team || null == script)
        {
            // Without a team or sheet data the chance is 0, and every display stays hidden.
            _fProb = 0;
            return;
        }

        List<ActorData> actors = new List<ActorData>();
        // Empty team slots are skipped; a team with no actors gets 0 without calling the helper.
        for (int i = 0; i < team.actorArray.Length; ++i)
        {
            if (null != team.actorArray[i])
                actors.Add(team.actorArray[i]);
        }

        _fProb = (0 < actors.Count) ? Helper_Explore.ProbExplorePercent<float>(actors, script) : 0f;
        if (null != Probabilities && 0 < Probabilities.Length && null != Probabilities[0])
            Probabilities[0].SetProb(_fProb);
    }
}

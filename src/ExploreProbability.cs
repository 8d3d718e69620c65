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
    
	/// <summary>
	/// A null list keeps the previous entries for that kind. Each entry starts as false. The stored
	/// lists are the caller's own instances, not copies.
	/// </summary>
	public void InitProbability(List<GDE_ActorClass> actorClass, List<GDE_ActorElement> actorelement, bool isRecommandSetting = false)
    {
		if (actorClass != null)
        {
            ClassProbs.Clear();

			int count = actorClass.Count;
            _classLists = actorClass;
            for (int i = 0; i < count; i++)
            {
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

        // Recommendation setup skips the recalculation so the shown chance is not redrawn during
        // it.
        if (!isRecommandSetting)
        {
            OnChangeCompatProb();
        }
    }

    /// <summary>
    /// Returns the last computed chance, which stays 0 until a calculation runs.
    /// </summary>
    public float GetExploreProb()
    {
        return _fProb;
    }

    /// <summary>
    /// Hides every probability label rather than emptying its text.
    /// </summary>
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
}

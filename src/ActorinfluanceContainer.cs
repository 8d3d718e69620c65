using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ActorinfluanceContainer : MonoBehaviour
{
    /// <summary>
    /// Queue of indicators shown one at a time; index 0 is the one currently on screen.
    /// </summary>
    public List<ActorInfluence> actorInfluances = new List<ActorInfluence>();

    private ActorInfluence influanceView;

    private BattleStage curBattleStage;

    /// <summary>
    /// Delay used when a battlefield change restarts the queue; the timer between consecutive
    /// indicators uses _delaySec.
    /// </summary>
    private float _delaySecOnly = 0.3f;
    private float _delaySec = 0.25f;

    void OnChangeBattleField( int _cur_field_index, int _max_field_count )
    {
        if (IsInfluanceList())
        {
            // A field change only restarts display if something is still queued; an empty queue
            // stays idle.
            SetInfluance(_delaySecOnly);
        }
    }

    void SetStartInfluence( ActorInfluence _Influance )
    {
        _Influance.gameObject.SetActive(true);
        // Only one or two parameters are passed on; any other parameter count starts nothing, but
        // the object is still activated.
        if (null != _Influance.ParamStrings() )
        {
            string[] arr = _Influance.ParamStrings();
            int paramCount = arr.Length;
            switch (paramCount)
            {
                case 1:
                    _Influance.StartInfluence(arr[0]);
                    break;
                case 2:
                    _Influance.StartInfluence(arr[0], arr[1] );
                    break;
            }
        }
        else
        {
            _Influance.StartInfluence( _Influance.hitInfluence );
        }
    }

    IEnumerator OnTimer(float _delay_sec)
    {
        yield return new WaitForSeconds(_delay_sec);
        // The head entry is dropped only after its delay has elapsed, so the next head becomes the
        // one to show.
        RemoveSystemMassage();

        if (IsInfluanceList())
        {
            SetInfluance(_delaySec);
        }
        else
        {
            // Empty here; clearing only resets the list for the next round.
            actorInfluances.Clear();
        }
    }

    void AddInfluance(ActorInfluence _Influance)
    {
        if (null != actorInfluances)
        {
            actorInfluances.Add(_Influance);
        }
    }

    void RemoveSystemMassage()
    {
        if (IsInfluanceList())
        {
            actorInfluances.Remove(actorInfluances[0]);
        }
    }

    ActorInfluence GetInfluance()
    {
        if (IsInfluanceList())
        {
            return actorInfluances[0];
        }
        return null;
    }

    bool IsInfluanceList()
    {
        return null != actorInfluances && 0 < actorInfluances.Count;
    }

    public void RemoveAllToPool()
    {
        if (null != actorInfluances)
        {
            // Entries are removed before StopInfluence is called, so a null entry is dropped
            // without being stopped.
            while (actorInfluances.Count > 0)
            {
                ActorInfluence _influance = actorInfluances[0];
                actorInfluances.Remove(_influance);
                if (null != _influance)
                {
                    _influance.StopInfluence();
                }
            }
        }

        if (null != curBattleStage)
        {
            // Unsubscribes so a pooled container no longer reacts to field changes of the old
            // stage.
            curBattleStage.eventChangedBattleField -= OnChangeBattleField;
        }
    }
}

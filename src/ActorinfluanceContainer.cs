/*
 * Keeps a queue of floating indicators above an actor and shows them one at a time. AddInfluence
 * builds an indicator from a bundle prefab and initialises it. PushInfluence then appends it, and
 * when the queue was empty the new head is shown at once. SetInfluance activates the head and
 * starts OnTimer. After the delay, OnTimer drops the head and shows the next entry with the
 * shorter delay, or clears the list. The container also listens to the owner's battle stage for
 * field changes, which replay the current head, and RemoveAllToPool stops every queued indicator
 * and unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ActorinfluanceContainer : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the indicator currently on screen; the rest wait in arrival order.
    /// </summary>
    public List<ActorInfluence> actorInfluances = new List<ActorInfluence>();

    private ActorInfluence influanceView;

    private BattleStage curBattleStage;

    /// <summary>
    /// A field change re-shows the head with 0.3 seconds, while the step between consecutive queued
    /// indicators uses 0.25 seconds.
    /// </summary>
    private float _delaySecOnly = 0.3f;
    private float _delaySec = 0.25f;

    /// <summary>
    /// Re-shows the current head with the longer delay; the field index and count arguments are not
    /// used.
    /// </summary>
    void OnChangeBattleField( int _cur_field_index, int _max_field_count )
    {
        if (IsInfluanceList())
        {
            SetInfluance(_delaySecOnly);
        }
    }

    void SetStartInfluence( ActorInfluence _Influance )
    {
        _Influance.gameObject.SetActive(true);
        // Parameter strings take precedence over the hit value; ParamStrings is called once for
        // the null test and again to get the array.
        if (null != _Influance.ParamStrings() )
        {
            string[] arr = _Influance.ParamStrings();
            int paramCount = arr.Length;
            // Only one or two strings start the indicator; with zero strings, or three or more, it
            // is activated but StartInfluence is never called.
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
        // The head is only dropped from the list here, after the delay, so it stays at index 0 the
        // whole time it is shown.
        RemoveSystemMassage();

        if (IsInfluanceList())
        {
            SetInfluance(_delaySec);
        }
        else
        {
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

    /// <summary>
    /// Queues a hit value above the actor; it shows at once when nothing else is showing.
    /// </summary>
    public void AddInfluence(Actor _owner, HitInfluence _hit_influence)
    {
        ActorInfluence influence = CreateInfluence(_owner);
        if (null != influence)
        {
            influence.Init(_owner, _hit_influence);
            PushInfluence(influence);
        }
    }

    /// <summary>
    /// Queues a text, such as a skill name, above the actor.
    /// </summary>
    public void AddInfluence(Actor _owner, bool _is_leader_skill, bool _is_trans_skill, params string[] _param_strings)
    {
        ActorInfluence influence = CreateInfluence(_owner);
        if (null != influence)
        {
            influence.Init(_owner, false, _is_leader_skill, _is_trans_skill, _param_strings);
            PushInfluence(influence);
        }
    }

    /// <summary>
    /// The indicator comes from the battle UI bundle; without it nothing is shown.
    /// </summary>
    ActorInfluence CreateInfluence(Actor _owner)
    {
        // The field-change subscription follows the owner's stage, so the container listens to one
        // stage at a time and unsubscribes from the previous one first.
        if (curBattleStage != _owner.battleStage)
        {
            if (null != curBattleStage)
                curBattleStage.eventChangedBattleField -= OnChangeBattleField;

            curBattleStage = _owner.battleStage;
            if (null != curBattleStage)
                curBattleStage.eventChangedBattleField += OnChangeBattleField;
        }

        GameObject go = AssetBundleManager.LoadAsGameObject(AssetBundlePath.UI_BATTLE + "/ActorInfluence");
        if (null == go)
            return null;

        // The indicator stays inactive until SetStartInfluence activates it when it reaches the
        // head of the queue.
        go.SetActive(false);
        go.transform.SetParent(transform);
        return go.GetComponent<ActorInfluence>();
    }

    void PushInfluence(ActorInfluence _influence)
    {
        // The idle state must be read before the add, because the list is never empty afterwards;
        // later arrivals only wait for OnTimer to reach them.
        bool isIdle = !IsInfluanceList();
        AddInfluance(_influence);
        if (isIdle)
        {
            SetInfluance(0f);
        }
    }

    /// <summary>
    /// Shows the head of the queue and drops it after the delay.
    /// </summary>
    void SetInfluance(float _delay_sec)
    {
        influanceView = GetInfluance();
        if (null != influanceView)
        {
            SetStartInfluence(influanceView);
            StartCoroutine(OnTimer(_delay_sec));
        }
    }

    bool IsInfluanceList()
    {
        return null != actorInfluances && 0 < actorInfluances.Count;
    }

    public void RemoveAllToPool()
    {
        if (null != actorInfluances)
        {
            // Entries are taken from the front until none remain; each non-null entry gets
            // StopInfluence, and null entries are just removed.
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
            // The stage reference is kept after unsubscribing; only the handler is detached.
            curBattleStage.eventChangedBattleField -= OnChangeBattleField;
        }
    }
}

/*
 * Fills the enemy slots for a chosen field and shows combat power half a second later. Init runs
 * ChangedSlotData, which asks the current BattleHandle for that field's enemies. It fills slots in
 * order up to the shorter of the two lists, shows slots up to the last filled index and hides the
 * rest. It then restarts the delayed combat power update. The coroutine handle is kept so that a
 * new Init, or disabling the object, stops a pending update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class EnemyTeamUI : MonoBehaviour
{
    public EnemyTeamCombatPower combatPower;

    public List<ActorSlotUI> enemySlotList;



    /// <summary>
    /// The pending delayed combat power update, or null. It is stopped on OnDisable and replaced on
    /// every slot change.
    /// </summary>
    IEnumerator _processCombat = null;

    public void Init(int _field_index, bool _is_power_local = false)
    {
        ChangedSlotData(_field_index, _is_power_local);
    }

    IEnumerator OnProcess_CombatPower(bool _is_power_local)
    {
        // Half-second delay before combat power is set.
        yield return new WaitForSeconds(0.5f);

        SetCombatPower(_is_power_local);
    }


    void SetCombatPower(bool _is_power_local)
    {
        if (null != combatPower)
        {
            combatPower.Init(_is_power_local);
        }
    }

    void UpdateSlotActive(int _max_index = -1)
    {
        if (null != enemySlotList && 0 < enemySlotList.Count)
        {
            for (int i = 0; i < enemySlotList.Count; ++i)
            {
                // Slots with an index above _max_index are hidden, so -1 hides every slot. For
                // example, 3 enemies and 5 slots gives 2: slots 0 to 2 are shown and 3 to 4 are
                // hidden.
                bool is_active = (_max_index < i ? false : true);
                if (enemySlotList[i].gameObject.activeSelf != is_active)
                {
                    enemySlotList[i].gameObject.SetActive(is_active);
                }
            }
        }
    }

    void OnDisable()
    {
        if (null != _processCombat)
        {
            StopCoroutine(_processCombat);
            _processCombat = null;
        }
    }

    /// <summary>
    /// 선택한 맵 _field_index 전장의 적들을 슬롯에 채우고, 잠시 뒤 전투력을 보인다.
    /// </summary>
    void ChangedSlotData(int _field_index, bool _is_power_local)
    {
        // Stays -1 when there is no handle, no slot list or no enemies, so every slot is hidden.
        int maxIndex = -1;
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        List<BattleActorData> enemies;
        if (null != handle && null != enemySlotList && handle.FindFieldEnemy(_field_index, out enemies) && null != enemies)
        {
            for (int i = 0; i < enemies.Count && i < enemySlotList.Count; ++i)
            {
                enemySlotList[i].Init(enemies[i]);
                maxIndex = i;
            }
        }
        UpdateSlotActive(maxIndex);

        // Stops any earlier update so that only one delayed combat power call is pending.
        if (null != _processCombat)
            StopCoroutine(_processCombat);
        // Unity cannot start a coroutine on an inactive object. When inactive, combat power is not
        // set at all.
        if (gameObject.activeInHierarchy)
        {
            _processCombat = OnProcess_CombatPower(_is_power_local);
            StartCoroutine(_processCombat);
        }
    }
}

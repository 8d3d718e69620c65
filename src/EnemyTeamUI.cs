using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class EnemyTeamUI : MonoBehaviour
{
    public EnemyTeamCombatPower combatPower;

    public List<ActorSlotUI> enemySlotList;



    IEnumerator _processCombat = null;

    public void Init(int _field_index, bool _is_power_local = false)
    {
        ChangedSlotData(_field_index, _is_power_local);
    }

    IEnumerator OnProcess_CombatPower(bool _is_power_local)
    {
        // The combat power display is delayed half a second after the slots update.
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
                // Slots with index up to _max_index are shown; the default of -1 hides every slot.
                bool is_active = (_max_index < i ? false : true);
                if (enemySlotList[i].gameObject.activeSelf != is_active)
                {
                    enemySlotList[i].gameObject.SetActive(is_active);
                }
            }
        }
    }

    /// <summary>
    /// Stopping the coroutine here keeps the delayed combat power update from running after the
    /// panel closes.
    /// </summary>
    void OnDisable()
    {
        if (null != _processCombat)
        {
            StopCoroutine(_processCombat);
            _processCombat = null;
        }
    }
}

/*
 * Sets each listed object active while paused and inactive when resumed.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattlePauseActiveList : MonoBehaviour
{
    public List<GameObject> GetActiveList;

    public void SetPauseActiveList(bool _is_pause)
    {
        int getCount = GetActiveList.Count;

        for (int i = 0; i < getCount; i++)
        {
            // Null entries are skipped.
            if (null != GetActiveList[i])
            {
                GetActiveList[i].SetActive(_is_pause);
            }
        }
    }
}

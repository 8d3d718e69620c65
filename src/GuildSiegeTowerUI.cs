/*
 * Chooses between the tower and tent picture for a slot by index, and passes HP, colour and alpha
 * on to the one that shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildSiegeTowerUI : MonoBehaviour 
{
    public GuildSiegeTowerType towerType;
    public GuildSiegeTowerType tentType;
    
    public void Init(int _index, float _hp_percent, bool _is_blue, bool _is_alpha)
    {
        // Indices below 10 are towers and 10 or more are tents; the unused picture is hidden and
        // not initialised.
        bool is_tower = (_index < 10);
        if (null != towerType)
        {
            UIMgr.SetActive(towerType.gameObject, is_tower);
            
            if (is_tower)
            {
                towerType.Init(_hp_percent, _is_blue, _is_alpha);
            }
        }
        if (null != tentType)
        {
            UIMgr.SetActive(tentType.gameObject, !is_tower);
            
            if (!is_tower)
            {
                tentType.Init(_hp_percent, _is_blue, _is_alpha);
            }
        }
    }
}

/*
 * Holds the three labels of a limit panel: limit name, count and timer. ShopItem fills them
 * through Init and SetTimer, and Clear empties all three. Every method skips a label that is
 * missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem_TimeLimitGroup : MonoBehaviour
{
    public Text text_limit = null;
    public Text text_limit_count = null;
    public Text text_timer = null;   

    public void Init( string _limit , string _limit_count )
    {
        if( null != text_limit)
        {
            text_limit.text = _limit;
        }
        
        if( null != text_limit_count)
        {
            text_limit_count.text = _limit_count;
        }
        
    }

    /// <summary>
    /// Only the timer label changes, so the texts set by Init stay.
    /// </summary>
    public void SetTimer(string _timer)
    {
        if( null != text_timer )
        {
            text_timer.text = _timer;
        }
    }

    public void Clear()
    {
        if( null != text_limit )
        {
            text_limit.text = string.Empty;
        }

        if( null != text_limit_count )
        {
            text_limit_count.text = string.Empty;
        }

        if( null != text_timer )
        {
            text_timer.text = string.Empty;
        }
    }
    
}

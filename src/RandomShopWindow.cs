/*
 * Random shop window. On open, it subscribes to ShopMgr's item change event and either requests a
 * new list, when the reset time has passed, or shows the current items; then it starts a countdown
 * that ticks once a second. On close, it unsubscribes and stops the countdown. Every change event
 * redraws all slots.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class RandomShopWindow : MainWindow
{
    public Text remainTimeText;

    public RandomShopListItem[] randomShopItemArray;

    /// <summary>
    /// Holds the last whole second drawn; it starts at -1 so the first pass always draws.
    /// </summary>
    private int tempSecond = -1;
    private RandomShopItemInfo _itemInfo;

    private GameObject _refreshObj;
    private IEnumerator _process;

    protected override WindowType GetWindowType()
    {
        return WindowType.randomShop;
    }

    protected override void InitWindow()
    {

    }

    protected override IEnumerator OnProcess_Open()
    {
        ShopMgr.eventChangedRandomShopItem += OnChangedRandomShopItem;

        // 리셋 시각이 지났으면 새로 받는다
        if (ShopMgr.Instance.randomShopResetTime <= System.DateTime.Now)
            ShopMgr.Instance.TryRandomShopList();
        else
            UpdateItems();

        // The enumerator is kept so that OnProcess_Close can stop this exact coroutine.
        _process = OnProcess_RemainTime();
        StartCoroutine(_process);
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        ShopMgr.eventChangedRandomShopItem -= OnChangedRandomShopItem;
        if (null != _process)
        {
            StopCoroutine(_process);
            _process = null;
        }
        yield return null;
    }

    private void OnChangedRandomShopItem(int _index)
    {
        UpdateItems();
    }

    private void UpdateItems()
    {
        List<RandomShopItemInfo> items = ShopMgr.Instance.randomShopItems;
        for (int i = 0; null != randomShopItemArray && i < randomShopItemArray.Length; ++i)
        {
            // Slots beyond the item count are hidden; for example, 6 slots and 4 items show slots
            // 0 to 3.
            UIMgr.SetActive(randomShopItemArray[i].gameObject, i < items.Count);
            if (i < items.Count)
                randomShopItemArray[i].Init(i, items[i]);
        }
    }

    /// <summary>
    /// The time left to the next draw, redrawn each second; at zero the slots are asked anew.
    /// </summary>
    private IEnumerator OnProcess_RemainTime()
    {
        while (true)
        {
            System.TimeSpan remain = ShopMgr.Instance.randomShopResetTime - System.DateTime.Now;
            // The cast truncates toward zero, so any remaining time from -0.99 s to 0.99 s becomes
            // 0.
            int second = (int)remain.TotalSeconds;
            if (second != tempSecond)
            {
                tempSecond = second;
                if (null != remainTimeText)
                    remainTimeText.text = (0 < second) ? string.Format("{0:00}:{1:00}:{2:00}", second / 3600, second / 60 % 60, second % 60) : "00:00:00";

                // The 0 value spans about two seconds of real time, which a one-second loop cannot
                // step over, and tempSecond makes the request fire once there.
                if (0 == second)
                    ShopMgr.Instance.TryRandomShopList();
            }
            // A realtime wait keeps the countdown running while Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(1.0f);
        }
    }
}

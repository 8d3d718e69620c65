/*
 * Shows one crafting ingredient as an icon and a count, and hands tooltip text to a tooltip
 * component on the same object. Each setter first hides the icon and blanks the text. An empty
 * icon path keeps the icon hidden, the count-only form leaves the text blank for zero or less, and
 * the cost form always writes held/cost.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class RuneIngredientUI : MonoBehaviour
{
    [SerializeField]
    public Image _ImageIcon;

    [SerializeField]
    public Text text_count;

    private TooltipData_TitleDesc _tooltipData;

    public void SetIngrdient(string iconpath, int _nCount)
    {
        Clear();
        if (!string.IsNullOrEmpty(iconpath))
        {
            SetIcon(iconpath);
        }
        if (_nCount > 0)
        {
            SetCount(_nCount);
        }
    }

    public void SetIngrdient(string iconpath, int _nCount, int _CostCount)
    {
        Clear();
        if (!string.IsNullOrEmpty(iconpath))
        {
            SetIcon(iconpath);
        }
        SetCount(_nCount,_CostCount);
    }

    public void SetTooltipData(string _title, string _tooltip)
    {
        // The component is looked up once and cached; without it, the call does nothing.
        if (null == _tooltipData)
        {
            _tooltipData = GetComponent<TooltipData_TitleDesc>();
        }

        if (null != _tooltipData)
        {
            _tooltipData.SetData(_title, _tooltip);
        }
    }

    private void SetCount(int _cnt)
    {
        if (null != text_count)
        {
            // The #,0 format groups thousands, so 12345 shows as 12,345.
            text_count.text = string.Format("{0:#,0}", _cnt);
        }
    }
    private void SetCount(int _cnt,int cost)
    {
        if (null != text_count)
        {
            // Below cost, the held number gets its own colour tag as well as the one on the cost;
            // for example, 3 held of 5 needed.
            if(_cnt<cost)
                text_count.text = string.Format("<color=#FF0000FF>{0:#,0}</color><color=#B0997DFF>/{1:#,0}</color>", _cnt, cost);
            else
                text_count.text = string.Format("{0:#,0}<color=#B0997DFF>/{1:#,0}</color>", _cnt, cost);
        }
    }

    private void SetIcon(string iconpath)
    {
        if (null == _ImageIcon)
            return;

        UIMgr.SetActive(_ImageIcon.gameObject, true);
        UIAssetIcon icon = _ImageIcon.GetComponent<UIAssetIcon>();
        if (null != icon)
        {
            icon.iconType = UIAssetIcon.IconType.Item;
            icon.LoadImage(iconpath);
        }
    }

    private void Clear()
    {
        if (null != _ImageIcon)
            UIMgr.SetActive(_ImageIcon.gameObject, false);
        if (null != text_count)
            text_count.text = string.Empty;
    }
}

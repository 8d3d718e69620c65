/*
 * Base for loading-screen components. Subclasses implement opening and closing, and report their
 * start and finish through SendLoadPageBegin and SendLoadPageEnd, which call the callbacks a
 * caller registered with SetEvent. Shared helpers pick a random background sprite from the load
 * page asset bundle and a random tip key from the loading tip data sheet, and fade the page
 * through its CanvasGroup.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class LoadPage : MonoBehaviour
{
    private const string IMAGE_LIST_PREFAB = "LoadPageImageList";

    public CanvasGroup canvasGroup;

    public LocalizeString tooltipText;

    private System.Action eventLoadPageBegin = null;
    private System.Action eventLoadPageEnd = null;

    public abstract bool OpenLoadPage();
    public abstract void CloseLoadPage();

    public void SetEvent(System.Action _begin, System.Action _end)
    {
        eventLoadPageBegin = _begin;
        eventLoadPageEnd = _end;
    }

    public void DestoryLoadPage()
    {
        // Unity defers Destroy until after the current update loop, so the callbacks are dropped
        // first; any begin or end signal sent while the object is being torn down then calls
        // nothing.
        eventLoadPageBegin = null;
        eventLoadPageEnd = null;
        Destroy(this.gameObject);
    }

    protected void SendLoadPageBegin()
    {
        if (null != eventLoadPageBegin)
            eventLoadPageBegin();
    }

    protected void SendLoadPageEnd()
    {
        if (null != eventLoadPageEnd)
            eventLoadPageEnd();
    }

    protected string LoadRandomLocalToltip(List<string> _Toltip_local_list)
    {
        string toltipLocal = string.Empty;
        if (null != _Toltip_local_list)
        {
            if (null != _Toltip_local_list && _Toltip_local_list.Count > 0)
            {
                // Random.Range with ints excludes the upper bound, so a list of 3 yields index 0,
                // 1 or 2; a null or empty list returns the empty string.
                int nRandom = UnityEngine.Random.Range(0, _Toltip_local_list.Count);
                toltipLocal = _Toltip_local_list[nRandom];
            }
        }
        return toltipLocal;
    }

    protected void SetActive_LoadPage(bool _active)
    {
        this.gameObject.SetActive(_active);
    }

    protected void SetAlpha(float _value)
    {
        if (null != this.canvasGroup)
        {
            this.canvasGroup.alpha = ExtendMath.Clamp01(_value);
        }
    }

    /// <summary>
    /// Picks a random picture from the image list prefab in the load page bundle.
    /// </summary>
    protected Sprite LoadRandomImage()
    {
        GameObject go = AssetBundleManager.LoadAsGameObject(AssetBundlePath.LOADPAGE + "/" + IMAGE_LIST_PREFAB);
        if (null == go)
        {
            return null;
        }

        LoadPageImageList imageList = go.GetComponent<LoadPageImageList>();
        Sprite sprite = (null != imageList) ? imageList.LoadRandomSprite() : null;
        // The sprite is loaded by name from the bundle inside LoadSprite, so destroying the list
        // object here does not take the returned sprite with it.
        Destroy(go);
        return sprite;
    }

    /// <summary>
    /// A random key from the loading tip sheet; empty when the sheet has no rows.
    /// </summary>
    protected string LoadRandomTooltip()
    {
        List<string> keyList = new List<string>();
        foreach (GDS_ClientDefine.GDS_LoadingTip tip in GameDataSheetManager.GetReader<GDS_ClientReader.GDS_LoadingTipMgr>().DataList.Values)
        {
            keyList.Add(tip.LocalizeKey);
        }
        return LoadRandomLocalToltip(keyList);
    }

    public virtual void SetCopyright()
    {

    }
}

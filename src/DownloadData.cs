/*
 * Wraps one download request. It stores a key and a pack name derived from the bundle name, and
 * starts a WWW request on construction. Retry drops the previous request, disposing it first if it
 * has finished, and starts a new one for the same url.
 */
using UnityEngine;
using System.Security.Cryptography;

public class DownloadData : DownloadBase
{
    public string key { get; private set; }
    public string fileName { get; private set; }

    public DownloadData(string _key, string _url, string _bundleName)
        :base(_url, _bundleName)
    {
        key = _key;
        fileName = AssetBundleMgr.GetPackName(_bundleName);
        www = new WWW(_url);
    }

    public override void Retry()
    {
        base.Retry();

        if (null != www)
        {
            Debug.LogFormat("[begin dispose] {0}", url);
            if (www.isDone)
            {
                www.Dispose();
            }
            Debug.LogFormat("[end dispose] {0}", url);
            www = null;
        }

        www = new WWW(url);
    }
}

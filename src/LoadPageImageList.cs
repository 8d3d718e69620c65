/*
 * Lists sprite names in the load page bundle and loads one of them by index or at random.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LoadPageImageList : MonoBehaviour
{
    public List<string> imageNameList;

    public Sprite LoadRandomSprite()
    {
        if (null != imageNameList &&
            imageNameList.Count > 0)
        {
            int index = Random.Range(0, imageNameList.Count);
            return this.LoadSprite(index);
        }
        return null;
    }

    /// <summary>
    /// Loads the named sprite from the load page bundle.
    /// </summary>
    public Sprite LoadSprite(int _index)
    {
        // _index must be within 0..Count-1, since the list indexer throws otherwise; the result is
        // null when the loaded asset is not a Sprite.
        return AssetBundleManager.Load(AssetBundlePath.LOADPAGE + "/" + imageNameList[_index], typeof(Sprite)).asset as Sprite;
    }
}

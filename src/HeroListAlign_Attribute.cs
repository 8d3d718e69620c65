/*
 * Marks one element filter button as picked by showing its select image; actorElement names the
 * element the group reads from it.
 */
using UnityEngine;

public class HeroListAlign_Attribute : MonoBehaviour
{
    public GDE_ActorElement actorElement;
    public GameObject selectImageObj;

    public void SetActiveSelectImage(bool _active)
    {
        if (null != selectImageObj)
        {
            UIMgr.SetActive(selectImageObj, _active);
        }
    }
}

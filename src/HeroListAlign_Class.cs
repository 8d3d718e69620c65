/*
 * Marks one class filter button as picked by showing its select image; actorClass names the class
 * the group reads from it.
 */
using UnityEngine;

public class HeroListAlign_Class : MonoBehaviour
{
    public GDE_ActorClass actorClass;
    public GameObject selectImageObj;

    public void SetActiveSelectImage(bool _active)
    {
        if (null != selectImageObj)
        {
            UIMgr.SetActive(selectImageObj, _active);
        }
    }

}

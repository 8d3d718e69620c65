/*
 * Icon showing where a reward drops. A scenario shows a sprite picked by name from _SpriteList; a
 * dungeon shows its object and loads an icon from the given path. Clear first hides the scenario
 * image and the dungeon object, so types without a case leave both hidden.
 */
using UnityEngine;


public class ScenarioDropSlot : MonoBehaviour
{
    public UIAssetIcon ScenarioImage;
    public GameObject Dungeonobj;

    public UIAssetIcon SpecialDugeon;

    public SpriteList _SpriteList;

    /// <summary>
    /// _iconPath is used as a sprite name for a scenario and as an image path for a dungeon.
    /// </summary>
    public void Init(MapRewardAdventureType _type,string _iconPath)
    {
        Clear();

        switch (_type)
        {
            case MapRewardAdventureType.Scenario:
                if (null != ScenarioImage)
                {
                    ScenarioImage.gameObject.SetActive(true);
                    if (null != _SpriteList)
                    {
                        ScenarioImage.imageTarget.sprite = _SpriteList.GetSprite(_iconPath);
                    }
                }
                break;
            case MapRewardAdventureType.Dungeon:
                if (null != Dungeonobj)
                {
                    Dungeonobj.SetActive(true);
                }

                if (null != SpecialDugeon)
                {
                    SpecialDugeon.LoadImage(_iconPath, true);
                }
                break;
        }

       
    }

    private void Clear()
    {
        if (null != Dungeonobj)
        {
            Dungeonobj.SetActive(false);
        }
        if (null != ScenarioImage)
        {
            ScenarioImage.gameObject.SetActive(false);
        }
    }
}

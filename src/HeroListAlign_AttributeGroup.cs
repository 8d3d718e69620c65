/*
 * Keeps the hero element filter in game options as a JSON array of element names and mirrors it on
 * the buttons. A click loads the saved list, toggles the clicked element, saves it and sends the
 * changed event. The group listens to that event itself to redraw its select images. Nothing is
 * cached; each click and each redraw reads the saved string again.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// 가지고있는 속성끼리 정렬에 대한 컨트롤러
/// </summary>
public partial class HeroListAlign_AttributeGroup : MonoBehaviour
{
    public HeroListAlign_Attribute[] AttributeAlignArray;

    private void SaveActorAttribute(List<GDE_ActorElement> actorElements)
    {
        JSONArray jsonArray = new JSONArray();

        foreach (var element in actorElements)
        {
            // Stored by name, which LoadActorElement parses back with Enum.TryParse.
            jsonArray.Add(element.ToString());
        }

        DataStorage.Option_Game.SaveHeroAttributeFilter(jsonArray.ToString());
    }

    private void OnEnable()
    {
        ActorDataMgr.eventChangedElementAlignType += OnChangedElementAlignType;
        // Redraws on enable so the images match the saved filter whenever the group appears.
        SelectActiveClass();
    }

    private void OnDisable()
    {
        ActorDataMgr.eventChangedElementAlignType -= OnChangedElementAlignType;
    }

    /// <summary>
    /// The saved element filter; an empty list shows every element.
    /// </summary>
    public static List<GDE_ActorElement> LoadActorElement()
    {
        List<GDE_ActorElement> result = new List<GDE_ActorElement>();
        string filter = DataStorage.Option_Game.LoadHeroAttributeFilter();
        JSONArray jsonArray = string.IsNullOrEmpty(filter) ? null : JSON.Parse(filter).AsArray;

        if (null != jsonArray)
        {
            for (int i = 0; i < jsonArray.Count; i++)
            {
                GDE_ActorElement element;
                // Names that do not parse are skipped without error.
                if (System.Enum.TryParse(jsonArray[i].Value, out element))
                {
                    result.Add(element);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Shows the saved filter and announces it, so the hero list applies it.
    /// </summary>
    public void LoadFilterData()
    {
        SelectActiveClass();
        ActorDataMgr.SendEvent_ChangedElementAlignType();
    }

    /// <summary>
    /// Button of one element: adds it to the filter or takes it out again.
    /// </summary>
    public void OnClickAttribute(int _index)
    {
        if (null == AttributeAlignArray || _index < 0 || AttributeAlignArray.Length <= _index)
        {
            return;
        }

        List<GDE_ActorElement> actorElements = LoadActorElement();
        GDE_ActorElement clickElement = AttributeAlignArray[_index].actorElement;

        // Remove returns false when the element is absent, so one call both tests and takes it
        // out. Saved [A]: clicking A gives [], and clicking B gives [A, B].
        if (false == actorElements.Remove(clickElement))
        {
            actorElements.Add(clickElement);
        }

        SaveActorAttribute(actorElements);
        ActorDataMgr.SendEvent_ChangedElementAlignType();
    }

    private void SelectActiveClass()
    {
        if (null != AttributeAlignArray)
        {
            List<GDE_ActorElement> actorElements = LoadActorElement();

            foreach (HeroListAlign_Attribute align in AttributeAlignArray)
            {
                if (null != align)
                {
                    align.SetActiveSelectImage(actorElements.Contains(align.actorElement));
                }
            }
        }
    }

    private void OnChangedElementAlignType()
    {
        SelectActiveClass();
    }
}

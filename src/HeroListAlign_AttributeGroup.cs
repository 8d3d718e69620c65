using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// 가지고있는 속성끼리 정렬에 대한 컨트롤러
/// </summary>
public partial class HeroListAlign_AttributeGroup : MonoBehaviour
{
    public HeroListAlign_Attribute[] AttributeAlignArray;

    /// <summary>
    /// Stores the selected elements as a JSON array of enum names. Renaming an enum member will
    /// make saved filters not match.
    /// </summary>
    private void SaveActorAttribute(List<GDE_ActorElement> actorElements)
    {
        JSONArray jsonArray = new JSONArray();

        foreach (var element in actorElements)
        {
            jsonArray.Add(element.ToString());
        }

        DataStorage.Option_Game.SaveHeroAttributeFilter(jsonArray.ToString());
    }

    private void OnEnable()
    {
        ActorDataMgr.eventChangedElementAlignType += OnChangedElementAlignType;
        SelectActiveClass();
    }

    private void OnDisable()
    {
        ActorDataMgr.eventChangedElementAlignType -= OnChangedElementAlignType;
    }
}

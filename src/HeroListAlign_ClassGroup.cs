using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 가지고있는 클래스끼리 정렬에 대한 컨트롤러
/// </summary>
public partial class HeroListAlign_ClassGroup : MonoBehaviour
{
    public HeroListAlign_Class[] ClassAlignArray;


    /// <summary>
    /// Stores the selected classes as a JSON array of enum names, the same way the element filter
    /// is saved.
    /// </summary>
    private void SaveActorClass(List<GDE_ActorClass> actorclass)
    {
        JSONArray jsonArray = new JSONArray();

        foreach (var _class in actorclass)
        {
            jsonArray.Add(_class.ToString());
        }

        DataStorage.Option_Game.SaveHeroClassFilter(jsonArray.ToString());
    }

    private void OnEnable()
    {
        ActorDataMgr.eventChangedClassAlignType += OnChangedClassAlignType;
        SelectActiveClass();
    }

    private void OnDisable()
    {
        ActorDataMgr.eventChangedClassAlignType -= OnChangedClassAlignType;
    }
}

/*
 * Keeps the hero class filter in game options as a JSON array of class names and mirrors it on the
 * buttons. A click loads the saved list, toggles the clicked class, saves it and sends the changed
 * event. The group redraws its select images on that event. Each click and redraw reads the saved
 * string again.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 가지고있는 클래스끼리 정렬에 대한 컨트롤러
/// </summary>
public partial class HeroListAlign_ClassGroup : MonoBehaviour
{
    public HeroListAlign_Class[] ClassAlignArray;


    private void SaveActorClass(List<GDE_ActorClass> actorclass)
    {
        JSONArray jsonArray = new JSONArray();

        foreach (var _class in actorclass)
        {
            // Stored by name, which LoadActorClass parses back with Enum.TryParse.
            jsonArray.Add(_class.ToString());
        }

        DataStorage.Option_Game.SaveHeroClassFilter(jsonArray.ToString());
    }

    private void OnEnable()
    {
        ActorDataMgr.eventChangedClassAlignType += OnChangedClassAlignType;
        // Redraws on enable so the images match the saved filter whenever the group appears.
        SelectActiveClass();
    }

    private void OnDisable()
    {
        ActorDataMgr.eventChangedClassAlignType -= OnChangedClassAlignType;
    }

    /// <summary>
    /// The saved class filter; an empty list shows every class.
    /// </summary>
    public static List<GDE_ActorClass> LoadActorClass()
    {
        List<GDE_ActorClass> result = new List<GDE_ActorClass>();
        string filter = DataStorage.Option_Game.LoadHeroClassFilter();
        JSONArray jsonArray = string.IsNullOrEmpty(filter) ? null : JSON.Parse(filter).AsArray;

        if (null != jsonArray)
        {
            for (int i = 0; i < jsonArray.Count; i++)
            {
                GDE_ActorClass actorClass;
                // Names that do not parse are skipped without error.
                if (System.Enum.TryParse(jsonArray[i].Value, out actorClass))
                {
                    result.Add(actorClass);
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
        ActorDataMgr.SendEvent_ChangedClassAlignType();
    }

    /// <summary>
    /// Button of one class: adds it to the filter or takes it out again.
    /// </summary>
    public void OnClickClass(int _index)
    {
        if (null == ClassAlignArray || _index < 0 || ClassAlignArray.Length <= _index)
        {
            return;
        }

        List<GDE_ActorClass> actorClass = LoadActorClass();
        GDE_ActorClass clickClass = ClassAlignArray[_index].actorClass;

        // Remove returns false when the class is absent, so one call both tests and takes it out.
        // Saved [A]: clicking A gives [], and clicking B gives [A, B].
        if (false == actorClass.Remove(clickClass))
        {
            actorClass.Add(clickClass);
        }

        SaveActorClass(actorClass);
        ActorDataMgr.SendEvent_ChangedClassAlignType();
    }

    private void SelectActiveClass()
    {
        if (null != ClassAlignArray)
        {
            List<GDE_ActorClass> actorClass = LoadActorClass();

            foreach (HeroListAlign_Class align in ClassAlignArray)
            {
                if (null != align)
                {
                    align.SetActiveSelectImage(actorClass.Contains(align.actorClass));
                }
            }
        }
    }

    private void OnChangedClassAlignType()
    {
        SelectActiveClass();
    }
}

/*
 * Loads the owner's active-skill icon into two icon slots when an actor is assigned. Icons are
 * loaded only when the actor, both slots and an active skill are all present, but the owner is
 * stored in every case.
 */
using System.Collections;
using UnityEngine;

public class BattleSkillInterrupt : MonoBehaviour
{
    public UIAssetIcon _skillIcon1;
    public UIAssetIcon _skillIcon2;

    private Actor _owner;

    IEnumerator Unload()
    {
        yield return null;
    }

    public void SetData(Actor owner)
    {
        _owner = owner;

        if (null != _owner
          && null != _skillIcon1
          && null != _skillIcon2
          && owner.actorSkill.ActiveSkill != null)
        {
            _skillIcon1.LoadImage(owner.actorSkill.ActiveSkill.Script.IconPath, true);
            _skillIcon2.LoadImage(owner.actorSkill.ActiveSkill.Script.IconPath, true);
        }

        StartCoroutine(Unload());
    }
}

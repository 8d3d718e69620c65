/*
 * Shows an actor drop either as a specific actor with icon and name, or as a random actor
 * represented only by the grade of the actor ID it carries.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class DungeonDropItem_ActorType : MonoBehaviour {
    public ActorSlotUI actorSlot;
    public LocalizeString subNameText;
    public LocalizeString nameText;
    public ActorGradeUI randomGrade;

    /// <summary>
    /// Random and fixed drops use opposite halves of the view: random shows the grade's parent
    /// object, fixed shows the name's parent object.
    /// </summary>
    private void SetActive(bool _is_random) {
        if (null != randomGrade) {
            UIMgr.SetActive(randomGrade.transform.parent.gameObject, _is_random);
        }

        if (null != nameText) {
            UIMgr.SetActive(nameText.transform.parent.gameObject, !_is_random);
        }
    }

    /// <summary>
    /// 고정 영웅은 슬롯과 이름을, 무작위 영웅은 등급을 보인다.
    /// </summary>
    public void Init(DungeonDropInfo _drop_info) {
        GDS_ClientDefine.GDS_Actor script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_drop_info.actorID);
        SetActive(_drop_info.isRandom);

        if (_drop_info.isRandom) {
            if (null != randomGrade && null != script) {
                randomGrade.SetGrade(script.Grade);
            }
            return;
        }

        // The icon loads by ID even when the actor has no sheet row; only the name needs the row.
        if (null != actorSlot && null != actorSlot.actorImage) {
            actorSlot.actorImage.LoadActorIcon(_drop_info.actorID, false);
        }
        if (null != nameText && null != script) {
            nameText.SetLocaleKey(script.InName);
        }
    }
}

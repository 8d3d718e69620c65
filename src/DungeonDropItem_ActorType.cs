using UnityEngine;
using UnityEngine.UI;

public partial class DungeonDropItem_ActorType : MonoBehaviour {
    public ActorSlotUI actorSlot;
    public LocalizeString subNameText;
    public LocalizeString nameText;
    public ActorGradeUI randomGrade;

    /// <summary>
    /// A random actor shows its grade range instead of a fixed name; exactly one of the two is
    /// shown.
    /// </summary>
    private void SetActive(bool _is_random) {
        if (null != randomGrade) {
            UIMgr.SetActive(randomGrade.transform.parent.gameObject, _is_random);
        }

        if (null != nameText) {
            UIMgr.SetActive(nameText.transform.parent.gameObject, !_is_random);
        }
    }
}

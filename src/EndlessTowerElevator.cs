/*
 * Moves the tower view one floor at a time by dragging. When a drag ends more than 50 units away
 * vertically, the current index steps within Items and the scroller moves to that floor's
 * RectTransform. GoFloor is also the direct jump used by the tower window.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EndlessTowerElevator : MonoBehaviour, IDragHandler, IEndDragHandler {
    [SerializeField]
    private VerticalScrolling_SelectedIcon AutoScroll;

    [SerializeField]
    private RectTransform[] Items;

    private int iCurBG;
    private const float AVAILABLE_DRAG_LANGTH = 50;

    private void Start() { }

    //층 바로가기 버튼
    public void GoFloor(int iFloor) {
        // Indexes at or past Items.Length are ignored and keep the current index.
        if (iFloor < Items.Length) {
            iCurBG = iFloor;
            AutoScroll.OnSelectedIcon(Items[iFloor]);
        }
    }

    public virtual void OnDrag(PointerEventData eventData) { }

    public virtual void OnEndDrag(PointerEventData eventData) {
        // Press minus release, e.g. press y 300 and release y 220 give vDrag.y 80, above 50, so
        // the index rises by one if a higher item exists.
        Vector2 vDrag = eventData.pressPosition - eventData.position;

        int iIdx = iCurBG;

        //위로 드래그
        if (vDrag.y > AVAILABLE_DRAG_LANGTH) {
            iCurBG = (iCurBG + 1 < Items.Length) ? ++iCurBG : iCurBG;
        }
        //아래로 드래그
        else if (vDrag.y < -AVAILABLE_DRAG_LANGTH) {
            iCurBG = (iCurBG - 1 >= 0) ? --iCurBG : iCurBG;
        }

        //이벤트 중복 방지
        if (iIdx != iCurBG) {
            GoFloor(iCurBG);
        }
    }
}

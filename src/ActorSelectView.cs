/*
 * Shows the chosen hero's name, grade and rendered model, and passes pointer clicks and drags on
 * the view to the ActorViewRenderer so the model can be turned. The hero comes from Init or from
 * any card touched while the view is enabled. Disabling it hides the renderer, grade and render
 * texture until a hero is set again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public partial class ActorSelectView : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public Text actorName;
    public ActorGradeUI actorGradeUI;
    public ActorViewRenderer actorViewRenderer;
    public GameObject renderTexture;

    private GDS_ClientDefine.GDS_Actor _selectActorScript = null;

    public void OnPointerClick (PointerEventData eventData)
    {
        // A click that ends a drag is not passed on as a click.
        if (false == eventData.dragging) {
            actorViewRenderer.OnClickAction ();
        }
    }

    public void OnBeginDrag (PointerEventData eventData)
    {
        actorViewRenderer.BeginInteractive ();
    }

    public void OnDrag (PointerEventData eventData)
    {
        // The distance is measured from where the press began, not from the last frame: a press at
        // (100, 200) that is now at (160, 180) sends 60 and -20.
        Vector2 _dist = eventData.position - eventData.pressPosition;
        actorViewRenderer.MoveInteractive (_dist.x, _dist.y);
    }

    public void OnEndDrag (PointerEventData eventData)
    {
        actorViewRenderer.EndInteractive ();
    }

    public void Init (GDS_ClientDefine.GDS_Actor _select_actor)
    {
        if (_selectActorScript != _select_actor) {
            _selectActorScript = _select_actor;
        }

        // Runs even when the same hero is passed again, so the view is redrawn on every call.
        SetActorInfo (_select_actor);
    }

    private void OnTouchSlot (TouchSlotUI _slot_ui, PointerEventData eventData)
    {
        ActorCardSlotUI actor_ui = _slot_ui.GetComponent<ActorCardSlotUI> ();

        if (null != actor_ui && _selectActorScript != actor_ui.slotData.actorScript) {
            _selectActorScript = actor_ui.slotData.actorScript;
            SetActorInfo (actor_ui.slotData.actorScript);
        }
	}

    /// <summary>
    /// Reads the stored hero rather than the argument; both callers store the argument first, and
    /// the method expects that hero to be non-null.
    /// </summary>
    private void SetActorInfo(GDS_ClientDefine.GDS_Actor _select_actor)
    {
        if (null != actorGradeUI) {
            UIMgr.SetActive(actorGradeUI.gameObject, true);
            actorGradeUI.SetGrade(_selectActorScript.Grade);
        }

		UIMgr.SetActive(actorViewRenderer.gameObject, true);
		actorViewRenderer.SetActor(_selectActorScript);

        SetNameText (_selectActorScript.InName);

		renderTexture.SetActive (true);
    }

    private void OnEnable ()
    {
        // Before any hero is set, the name is blank.
        string _nameStr = null == _selectActorScript ? string.Empty : _selectActorScript.InName;
        SetNameText (_nameStr);

        TouchSlotUI.eventClick += OnTouchSlot;
    }

    private void OnDisable ()
    {
        TouchSlotUI.eventClick -= OnTouchSlot;

        if (null != actorViewRenderer && actorViewRenderer.gameObject.activeSelf) {
			actorViewRenderer.gameObject.SetActive (false);
        }

        if (null != actorGradeUI && actorGradeUI.gameObject.activeSelf) {
            actorGradeUI.gameObject.SetActive(false);
        }

        if (null != renderTexture && renderTexture.activeSelf) {
            renderTexture.SetActive (false);
        }
    }

    private void SetNameText(string _in_name)
    {
        if (null != actorName)
        {
            // Empty or null names skip the localization lookup and show nothing.
            actorName.text = string.IsNullOrEmpty(_in_name) ? string.Empty : LocalizeMgr.GetLocalizeString(_in_name);
        }
    }
}

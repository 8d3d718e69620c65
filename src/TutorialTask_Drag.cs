/*
 * Tutorial drag step tied to a battle skill slot. A drag start stops and hides the drag hint
 * effect. A skill fire puts the stored actor into the active special skill state and reports the
 * step done with the copy object. End detaches both slot handlers.
 */
using UnityEngine;

public class TutorialTask_Drag : BaseTutorialTask {

	private GameObject		 _go = null;
	private GameObject		 _copy = null;

	private TutorialWindow	_window = null;
	private Transform		_parent = null;

	private Actor           _skillUser = null;
	private BattleSkillSlot _skillSlot = null;

	private TutorialDragEffect _dragEffect = null;

	public TutorialTask_Drag( TutorialTaskType _taskType, string _value ) : base( _taskType, _value )
	{
	}

	protected override void End() 
	{
		if( null != _skillSlot ) {
			_skillSlot.eventFireSkill -= FireActiveSkill;
          	_skillSlot.eventDragStart -= DragStart;

			_skillSlot = null;
		}
	}

	private void FireActiveSkill() 
	{
		if( null != _window ) 
		{
			if( null != _skillUser ) {
				_skillUser.ChangeState(ActorFSM_ActiveSpecialSkill.Instance);
				// The actor is cleared, so a second fire reports again without switching its state
				// again.
				_skillUser = null;
			}
			_window.Task( taskType, _copy );

		}
	}

	private void DragStart() 
	{
		if ( null != _dragEffect ) {
			_dragEffect.StopDragEffect();
			_dragEffect.gameObject.SetActive( false );
		}
	}
}

/*
 * Tutorial step whose begin and end steps do nothing; it only carries its task type and value.
 */
using UnityEngine;

public class TutorialTask_CloseMessageBox : BaseTutorialTask {

	public TutorialTask_CloseMessageBox( TutorialTaskType _taskType, string _value )
	: base( _taskType, _value ){

	}

	protected override void End()
	{
	}
}

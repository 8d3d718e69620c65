using UnityEngine;
using System.Collections.Generic;

public class TutorialData {

	public TutorialTriggerType triggerType { get; set; }

	public int ID { get; set; }

	public bool IsFinished { get; set; }

	/// <summary>
	/// TutorialRequierType
	/// </summary>
	/// <value>
	/// The type requier.
	/// </value>
	public Dictionary< TutorialRequierType, string > RequierType{ get; set; }
	
	/// <summary>
	/// 튜토리얼 작업 list
	/// </summary>
	/// <value>
	/// The task list.
	/// </value>
	public List< BaseTutorialTask > taskList{ get; set; }

	/// <summary>
	/// 튜토리얼 스킵
	/// </summary>
	/// <value>
	/// <c>true</c> if tutorial skip; otherwise, <c>false</c>.
	/// </value>
	public bool TutorialSkip { get; set; }

	public bool IsValidData()
	{
		// None and End are treated as boundary values, not real triggers.
		if ( triggerType == TutorialTriggerType.None
		  || triggerType == TutorialTriggerType.End)
			return false;
	
		// Data with no requirement or no task is rejected; both must be present and non-empty.
		if( RequierType == null || RequierType.Count == 0)
			return false;

		if( taskList == null || taskList.Count == 0)
			return false;

		return true;
	}
}

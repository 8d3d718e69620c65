/*
 * Base of one tutorial step, which holds its task type and string value; subclasses put their
 * begin and end work in Process and End, which OnBeginProcess and OnEndProcess call.
 */
using UnityEngine;
using System.Collections;


public class BaseTutorialTask {
	
	public TutorialTaskType taskType { get; private set; }
	public string value { get; private set; }
	
	public BaseTutorialTask(TutorialTaskType _taskType,  string _value)
	{
		taskType = _taskType;
		value = _value;
	}

	public void OnBeginProcess()
	{
		Process(); // override
	}

	/// <summary>
	/// By default the coroutine waits one frame and then ends.
	/// </summary>
	public virtual IEnumerator OnProcess()
	{
		yield return null;
	}

	public void OnEndProcess()
	{
		End(); // override
	}
	
	virtual protected void Process() {}
	virtual protected void End() {}

	private void OnEscapeProcess()
	{

	}

}

/*
 * Base class for one step of a loading sequence. Subclasses run OnProcess as a coroutine, advance
 * _progress toward 1 through the helpers here and call OnTaskDone to mark completion. A loading
 * page can read progress, isDone and description meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public abstract class LoadTask
{
	public LoadTaskType	taskType	{ get; private set; }
	public float		progress {get { return _progress; } }
	public bool			isDone		{get { return _isDone; } }

	public string		description	{ get; private set; }

	protected float		_progress	= 0f;
	bool				_isDone		= false;


	protected LoadTask(LoadTaskType _task_type)
	{
		taskType = _task_type;
	}


	public abstract IEnumerator OnProcess();
	public abstract void Destory();

	protected void OnTaskDone()
	{
		_progress = 1f;
		_isDone = true;
	}

	/// <summary>
	/// Sets the localized text shown for this step; an empty key clears it.
	/// </summary>
	protected void SetDescription_Locale(string _locale_key)
	{
		description = string.IsNullOrEmpty(_locale_key) ? string.Empty : SystemMessageManager.Instance.GetLocalizeString(_locale_key);
	}

	public void SetProgress(float _value)
	{
		// Only the upper bound is clamped; negative values pass through unchanged.
		_progress = _value;
		if(_progress > 1f)
		{
			_progress = 1f;
		}
	}

	protected IEnumerator WaitProgress(float yieldProgress, float interval = 0.1f)
	{
		// Steps by interval each frame until yieldProgress is reached, so going from 0 to 0.5 with
		// the default 0.1 takes about five frames.
		while(_progress < yieldProgress)
		{
			SetProgress(_progress + interval);
			yield return null;
		}
	}

	protected void IncreaseProgress(float maxProgress, float interval = 0.01f)
	{
		// The value is clamped to maxProgress first, and SetProgress then also caps it at 1.
		_progress += interval;
		if(_progress > maxProgress)
		{
			_progress = maxProgress;
		}

		SetProgress(_progress);
	}
}

/*
 * A Stopwatch paired with a period in milliseconds. Reset stops it, and a stopped timer never
 * reports a timeout. IsTimeout fires once and stops the timer. IsTimeoutCycle restarts it, and
 * also returns true when the timer is stopped or the period is not positive.
 */
using System.Diagnostics;

public class ChatTimer
{
	private int _tickms;
	private Stopwatch _timer = new Stopwatch();

	public ChatTimer(int tickms = 10000)
	{
		Init(tickms);
	}

	public void Init(int tickms = 10000)
	{
		_tickms = tickms;
	}

	public void Reset()
	{
		_timer.Reset();
	}

	public void Restart(int tickms)
	{
		_tickms = tickms;
		Restart();
	}

	public void Restart()
	{
		_timer.Reset();
		_timer.Start();
	}

	/// <summary>
	/// Keeps the elapsed time of a running timer; only a stopped one starts again from zero.
	/// </summary>
	public void Resume()
	{
		if(IsRunning() == false)
		{
			Restart();
		}
	}

	public bool IsRunning()
	{
		return _timer.IsRunning == true;
	}

	public bool IsElapsed(int milliseconds)
	{
		return _timer.ElapsedMilliseconds >= milliseconds;
	}

	public bool IsTimeout()
	{
		if (_tickms > 0)
		{
			if (_timer.IsRunning && _timer.ElapsedMilliseconds >= _tickms)
			{
				_timer.Reset();
				return true;
			}
		}

		return false;
	}

	public bool IsTimeoutCycle()
	{
		if (_tickms > 0)
		{
			if (_timer.IsRunning)
			{
				if (_timer.ElapsedMilliseconds < _tickms)
				{
					return false;
				}

				_timer.Reset();
				_timer.Start();
			}
		}

		return true;
	}
}

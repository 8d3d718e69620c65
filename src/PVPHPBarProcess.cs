/*
 * Sums a team's health into one bar by giving each tracked actor a 1000-point share, scaled by its
 * current HP ratio. The total is the actor count times 1000, and the current value is the sum of
 * the stored shares. Adding or removing actors re-initializes the bar with both values, while
 * UpdateHP only moves the current value. Changes reach a bar only after Init has supplied one.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPHPBarProcess
{
	public void Init(FillBarUI _fill_bar_ui)
	{
		this.Clear();
		this._fillBarUI = _fill_bar_ui;
	}

	public void Clear()
	{
		this._dic.Clear();
		if (null != this._fillBarUI)
		{
			this._fillBarUI.Clear();
			this._fillBarUI = null;
		}
		this._curHP = (this._totalHP = 0);
	}

	public void AddActor(Actor _actor)
	{
		if (null == _actor)
		{
			return;
		}
		if (!this._dic.ContainsKey(_actor))
		{
			// The cast truncates; for example, a ratio of 0.4567 stores 456.
			this._dic.Add(_actor, new PVPHPBarProcess.HPState
			{
				curRatio = (int)(_actor.actorStatus.GetCurHPRatio() * (float)this.ACTOR_HP_STANDARD)
			});
			this._curHP += this._dic[_actor].curRatio;
			this._totalHP = this._dic.Count * this.ACTOR_HP_STANDARD;
			if (null != this._fillBarUI)
			{
				this._fillBarUI.Init(this._curHP, this._totalHP);
			}
		}
	}

	public void RemoveActor(Actor _actor)
	{
		if (null == _actor)
		{
			return;
		}
		PVPHPBarProcess.HPState hpstate;
		if (this._dic.TryGetValue(_actor, out hpstate))
		{
			this._dic.Remove(_actor);
			// This subtracts the share last stored, not the actor's current HP.
			this._curHP -= hpstate.curRatio;
			this._totalHP = this._dic.Count * this.ACTOR_HP_STANDARD;
			if (null != this._fillBarUI)
			{
				this._fillBarUI.Init(this._curHP, this._totalHP);
			}
		}
	}

	public void UpdateHP(Actor _actor)
	{
		if (null == _actor)
		{
			return;
		}
		PVPHPBarProcess.HPState hpstate;
		if (this._dic.TryGetValue(_actor, out hpstate))
		{
			int num = (int)(_actor.actorStatus.GetCurHPRatio() * (float)this.ACTOR_HP_STANDARD);
			if (hpstate.curRatio != num)
			{
				this._curHP += num - hpstate.curRatio;
				// HPState is a class, so this changes the entry held in the dictionary.
				hpstate.curRatio = num;
				if (null != this._fillBarUI)
				{
					this._fillBarUI.SetCurValue(this._curHP, false);
				}
			}
		}
		else
		{
			// An actor not yet tracked is added, which also raises the total by 1000.
			this.AddActor(_actor);
		}
	}

	private int GetCurHP()
	{
		int num = 0;
		Dictionary<Actor, PVPHPBarProcess.HPState>.Enumerator enumerator = this._dic.GetEnumerator();
		while (enumerator.MoveNext())
		{
			num += enumerator.Current.Value.curRatio;
		}
		return num;
	}

	private FillBarUI _fillBarUI;

	private Dictionary<Actor, PVPHPBarProcess.HPState> _dic = new Dictionary<Actor, PVPHPBarProcess.HPState>();

	private int _curHP;

	private int _totalHP;

	private int ACTOR_HP_STANDARD = 1000;

	public class HPState
	{
		public int curRatio;
	}
}

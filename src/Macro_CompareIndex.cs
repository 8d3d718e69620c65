/*
 * Orders actors by ascending GetMacroIndex, for sorting an actor list into macro order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class Macro_CompareIndex : IComparer<Actor> {
	public int Compare(Actor left, Actor right)
	{
		return left.GetMacroIndex().CompareTo(right.GetMacroIndex());
	}
}

/*
 * Replay cartoon whose exit button is always shown.
 */
using UnityEngine;

public class CartoonComponent_Replay : CartoonComponent {
	CartoonComponent_Replay() : base(CartoonType.Replay) { }

	protected override bool IsShow_ExitButton()
	{
		return true;
	}
}

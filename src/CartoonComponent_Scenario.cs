/*
 * Scenario cartoon whose exit button is always shown.
 */
using UnityEngine;

public class CartoonComponent_Scenario : CartoonComponent {
	CartoonComponent_Scenario() : base(CartoonType.Scenario) { }

	protected override bool IsShow_ExitButton()
	{
		return true;
	}
}

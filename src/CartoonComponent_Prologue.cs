/*
 * Prologue cartoon: the exit button is shown in every case, and the base class hides the previous
 * and next buttons for this type.
 */
using UnityEngine;
using UnityEngine.UI;

public class CartoonComponent_Prologue : CartoonComponent {
	private const bool USE_SKIP = true;

	#region Interface
	#endregion

	CartoonComponent_Prologue() : base(CartoonType.Prologue) { }

	#region CartoonComponent Event
	public override void Initialize(CartoonResourceType resourceType, bool isFinishToExot)
	{
		base.Initialize(resourceType, isFinishToExot);
	}

	protected override bool IsShow_ExitButton()
	{
		if(IsFromReplay)
			return true;

		return true;
	}
	#endregion

	string _curEffectGO;
}

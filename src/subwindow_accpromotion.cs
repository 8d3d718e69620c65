/*
 * Sub window for an accessory promotion result. The static AccessoryPromotionWindow must be set
 * before this window closes, because closing it also closes that window and resets the grade
 * display to 0.
 */
using UnityEngine;
using System.Collections;


public class subwindow_accpromotion : SubWindow
{
	public AccessorySetUI previousSetUi;
	public AccessorySetUI afterSetUi;
	public ActorGradeUI GradePromote;
	
	public static ActorAccessoryPromotionWindow AccessoryPromotionWindow;
	
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.accPromote;
	}

	protected override void InitWindow()
	{

	}

	protected override IEnumerator OnProcess_Open()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		AccessoryPromotionWindow.CloseWindow();
		PromoteGrade(0);
		yield return null;
	}

	void PromoteGrade(int grade)
	{
		if (null != GradePromote)
		{
			GradePromote.SetGrade(grade);
		}
	}	
}

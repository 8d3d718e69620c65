/*
 * Holds two inspector-assigned samples each of actor, skill, rune and item tooltip data; its Start
 * does nothing.
 */
using UnityEngine;

public class tooltip_test : MonoBehaviour
{
    public TooltipData_Actor actorData1;
    public TooltipData_Actor actorData2;

    public TooltipData_Skill skillData1;
    public TooltipData_Skill skillData2;

    public TooltipData_Rune runeData1;
    public TooltipData_Rune runeData2;

    public TooltipData_Item itemData1;
    public TooltipData_Item itemData2;

	// Use this for initialization
	void Start ()
    {

	}
	
}

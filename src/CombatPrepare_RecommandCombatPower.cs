/*
 * Holds only a reference to a Text as a public field; the class has no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatPrepare_RecommandCombatPower : MonoBehaviour
{
	public Text							combatText;
}

/*
 * Write-only properties that push an actor's level and name into their text fields, skipping
 * fields that are not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatResultActorInfo : MonoBehaviour
{
    public Text     levelText;
    public Text     nameText;

    public int actorLevel { set { if (null != levelText) levelText.text = value.ToString(); } }
    public string actorName { set { if (null != nameText) nameText.text = value; } }
}

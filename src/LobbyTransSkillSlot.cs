/*
 * Transcendence skill slot; it adds nothing to the base skill slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyTransSkillSlot : LobbySkillSlot
{
}

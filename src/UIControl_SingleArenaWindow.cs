/*
 * Holds only an arena map ID as a public field.
 */
using UnityEngine;

public class UIControl_SingleArenaWindow : MonoBehaviour
{
	public int arenaMapID;
}

/*
 * Declares an empty behaviour for the rune disassemble window.
 */
using UnityEngine;


public class SubWindow_RuneDisassemble : MonoBehaviour
{
}

/*
 * Holds a single Inspector column count, which defaults to 15.
 */
using UnityEngine;

public class EnvScroll_DrawGizmos : MonoBehaviour
{
	public int columnCount = 15;
}

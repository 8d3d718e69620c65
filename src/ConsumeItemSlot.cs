/*
 * Its Start and Update are empty, so it adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsumeItemSlot : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}

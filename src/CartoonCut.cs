/*
 * Inspector settings for one cut: a transition type and a time of 0 to 3 seconds.
 */
using UnityEngine;

[AddComponentMenu("Cartoon/Cut")]
public class CartoonCut : MonoBehaviour {

	public CartoonTransType transType;

	[Range(0f, 3f)]
	public float transTime = 0.5f;
}

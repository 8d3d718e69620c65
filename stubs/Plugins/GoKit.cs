// Stand-in for GoKit's GoTweenFlow as src uses it: a component on a prefab that holds the total duration of its flow.
using UnityEngine;

public class GoTweenFlow : MonoBehaviour
{
	public float totalDuration;
}

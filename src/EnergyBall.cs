using UnityEngine;

public class EnergyBall : MonoBehaviour
{
	private void OnEnable()
	{
		// Enabling marks the ball live again, so a pooled instance that was disabled and
		// re-enabled starts out live.
		this.isLive = true;
	}

	private void OnDestroy()
	{
	}

	public Transform goParent;

	private GameObject goTrail;

	private AcquiringEnergy acquireEnergy;

	public float EnergyValue;

	private float startTime;

	public bool isEffect;

	public float journeyTime = 0.8f;

	private bool isLive = true;
}

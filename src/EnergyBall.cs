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

	/// <summary>
	/// Collecting starts the flight: from where the ball lies to _goal (the energy gauge) in
	/// journeyTime seconds; on arrival the collector credits the ball's energy once.
	/// </summary>
	public void StartSlerp(AcquiringEnergy _acquireEnergy, Transform _goal)
	{
		acquireEnergy = _acquireEnergy;
		goParent = _goal;
		startTime = Time.time;
	}

	private void Update()
	{
		if (null == acquireEnergy || null == goParent || !isLive)
			return;

		// The fraction runs 0 to 1 over journeyTime; at 1 Slerp lands on the goal.
		float fracComplete = (Time.time - startTime) / journeyTime;
		transform.position = Vector3.Slerp(transform.position, goParent.position, fracComplete);
		if (fracComplete >= 1f)
		{
			isLive = false;
			acquireEnergy.OnArriveEnergyBall(this);
		}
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

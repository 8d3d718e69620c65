/*
 * Moves an object down its local Y axis from startPosY by a 0 to 1 ratio of a precomputed
 * distance, resetting to the start on enable.
 */
using UnityEngine;

public class EnvScroll_ElevatorObject : MonoBehaviour
{
	public float	startPosY;
	public float	endPosY;

	float	_interval = 0.0f;

	public EnvScroll_ElevatorObject()
	{}

	void Awake()
	{
		// Start 10 and end 4 give 6; start 2 and end -3 take the other branch and give 5, so
		// SetRatio(1) lands on -3.
		_interval = (0.0f < endPosY && endPosY < startPosY) ? (startPosY - endPosY) : (Mathf.Abs( startPosY) + Mathf.Abs( endPosY));
	}

	void OnEnable()
	{
		SetPosY( startPosY);
	}

	public void	SetRatio( float _ratio)
	{
		float	value = _interval * (_ratio);
		float	posY = startPosY - value;

		SetPosY( posY);
	}

	public void	SetPosY( float _posY)
	{
		Vector3	pos = transform.localPosition;
		pos.y = _posY;
		transform.localPosition = pos;
	}

	public bool	IsSameEndPosY()
	{
		// True once y is at or below endPosY.
		return (transform.localPosition.y <= endPosY);
	}
}

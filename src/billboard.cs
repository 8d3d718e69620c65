/*
 * Each LateUpdate gives the object the main camera's rotation while keeping its own roll about Z;
 * visibility callbacks switch the component off and on.
 */
using UnityEngine;

[ExecuteInEditMode]
public class billboard : MonoBehaviour {
	Transform _transform;

	#region Unity messages

	void OnEnable(){
		_transform = transform;
	}

	void LateUpdate () {
		if (null != _transform && null != Camera.main) {
			Quaternion axis_quaternion = Quaternion.AngleAxis (_transform.rotation.eulerAngles.z, Vector3.forward);
			_transform.rotation = Camera.main.transform.rotation * axis_quaternion;
		}
	}

	void OnBecameVisible(){
		enabled = true;
	}
	void OnBecameInvisible(){
		enabled = false;
	}
	#endregion
}

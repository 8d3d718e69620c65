/*
 * Switches the assigned render camera's object on when OnActorRenderCamera runs.
 */
using UnityEngine;

public class RewardActorUI : MonoBehaviour
{
	public Camera renderTargetCamera;
	
	private void OnActorRenderCamera() {
		if( null != renderTargetCamera ) {
			renderTargetCamera.gameObject.SetActive( true );
		}
	}
}

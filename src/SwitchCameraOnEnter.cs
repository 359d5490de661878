/*
 * When a collider tagged Player enters this trigger, every listed camera is disabled first and
 * then the chosen one enabled, so it ends up on even if listed.
 */
using UnityEngine;

public class SwitchCameraOnEnter : MonoBehaviour {
	public Camera CameraToSwitchOn;
	public Camera[] CamerasToSwitchOff;

	public void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			if ((CamerasToSwitchOff != null) && (CameraToSwitchOn != null)) {
				foreach (Camera camera in CamerasToSwitchOff) {
					camera.enabled = false;
				}
				CameraToSwitchOn.enabled = true;
			} else {
				Debug.Log ("Cameras missing in CameraSwitch");
			}
		}
	}
}

/*
 * Moves a collider tagged Player to the exit portal's position when it enters this trigger, but
 * only while a level is playing. The IsLevelPlaying flag is set by the level start, play and end
 * callbacks.
 */
using UnityEngine;

public class TeleportOnTouch : MonoBehaviour {
	public Transform ExitPortal;

	// Prevent issues where users could try to teleport
	// on the pre-level screen.
	private bool IsLevelPlaying = false;

	public void OnTriggerEnter2D(Collider2D other) {
		if (IsLevelPlaying) {
			if (other.tag == "Player") {
				Transform playerPosition = other.gameObject.GetComponent<Transform>();
				playerPosition.position = ExitPortal.position;
			}
		}
	}

	// Logic for locking out teleport before level.
	void OnEnable(){
		// Subscribing here and unsubscribing in OnDisable keeps each callback paired, so a
		// disabled object stops reacting to level events.
		GameStateController.AttachOnLevelStart(WhenLevelLoads);
		GameStateController.AttachOnLevelPlay(WhenLevelPlays);
		GameStateController.AttachOnLevelEnds(WhenLevelEnds);
	}

	void OnDisable(){
		GameStateController.DetachOnLevelStart(WhenLevelLoads);
		GameStateController.DetachOnLevelPlay(WhenLevelPlays);
		GameStateController.DetachOnLevelEnds(WhenLevelEnds);
	}

	void WhenLevelLoads(){
		IsLevelPlaying = false;
	}

	void WhenLevelPlays(){
		IsLevelPlaying = true;
	}

	void WhenLevelEnds(){
		IsLevelPlaying = false;
	}
}

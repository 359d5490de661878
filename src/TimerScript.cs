/*
 * Ends the game when the player reaches this trigger. On the level-play callback it starts the
 * flag animation; on the level-end callback it plays a random victory clip and, unless
 * TransitionOnCompletition is off, loads the scene at levelIndex.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TimerScript : MonoBehaviour {
	public int levelIndex;

	public AudioClip[] VictorySounds;
	public Animator anim;	// For flag waving on emergence.
	private AudioSource aSource;
	public bool TransitionOnCompletition = true;

	public void Start () {
		// Reuses an AudioSource already on the object, or adds one if none exists.
		if (GetComponent<AudioSource>() != null) {
			aSource = GetComponent<AudioSource>();
		} else {
			aSource = gameObject.AddComponent<AudioSource>();
		}
	}

	// Duration of level determined by wherever the 
	// invisible point is.
	private void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			GameStateController.EndGame();
		}
	}

	void OnEnable(){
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
	}
	
	void WhenLevelPlays(){
		anim.Play("FlagAnimation");
	}
	
	void WhenLevelEnds(){
		if (VictorySounds.Length > 0) {
			// The integer overload of Random.Range excludes its maximum, so with three clips the
			// index is 0, 1 or 2.
			int clipToPlay = UnityEngine.Random.Range(0, VictorySounds.Length);
			AudioClip audioToPlay = VictorySounds[clipToPlay];
			aSource.clip = audioToPlay;
			aSource.Play();
		}

		// If this is false, then wait for user interaction 
		// to transition.
		if (TransitionOnCompletition) {
			StartCoroutine(Wait());
		}
	}

	IEnumerator Wait() {
		// Gives the victory clip two seconds before the scene at levelIndex loads.
		yield return new WaitForSeconds(2f);
		SceneManager.LoadScene(levelIndex);
	}
}

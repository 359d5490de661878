/*
 * Drops the object once the player touches it. The first Player trigger plays a crack sound, waits
 * BreakDelayInSeconds and plays a random break sound. It then turns off the box and polygon
 * colliders and adds a Rigidbody2D of mass 10 so physics moves it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BranchController : MonoBehaviour
{
	public float BreakDelayInSeconds;
	public AudioClip CrackSound;
	public AudioClip[] BreakSounds;

	private Rigidbody2D rBody;
	private bool IsBreaking;
	private AudioSource aSource;

	public void Start()
	{
		IsBreaking = false;

		if (GetComponent<AudioSource>() != null)
		{
			aSource = GetComponent<AudioSource>();
		}
		else
		{
			aSource = gameObject.AddComponent<AudioSource>();
		}
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		// IsBreaking is never cleared, so the break runs only once.
		if (IsBreaking == false && other.tag == "Player")
		{
			IsBreaking = true;
			StartCoroutine(BreakBranch());
		}
	}

	private IEnumerator BreakBranch()
	{
		if (CrackSound != null)
		{
			aSource.PlayOneShot(CrackSound);
		}

		yield return new WaitForSeconds(BreakDelayInSeconds);

		if (BreakSounds.Length > 0 && BreakSounds != null)
		{
			int index = Random.Range(0, BreakSounds.Length);
			AudioClip playClip = BreakSounds[index];

			aSource.PlayOneShot(playClip);
		}

		gameObject.GetComponent<BoxCollider2D>().enabled = false;
		gameObject.GetComponent<PolygonCollider2D>().enabled = false;
		rBody = gameObject.AddComponent<Rigidbody2D>();
		rBody.mass = 10;
	}
}

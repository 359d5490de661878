/*
 * Adds an extra impulse to any rigidbody that hits this object, scaled from its velocity's
 * component along the contact normal, and plays an optional animation and a random bounce sound.
 */
using UnityEngine;

public class BounceOnContact : MonoBehaviour
{

	public float Bounce;
	public string BounceAnimationName;
	public AudioClip[] BounceSounds;

	private Animator anim;
	private AudioSource aSource;

	// Use this for initialization
	void Start()
	{
		if (GetComponent<Animator>() != null)
		{
			anim = GetComponent<Animator>();
		}

		if (GetComponent<AudioSource>() != null)
		{
			aSource = GetComponent<AudioSource>();
		}
		else
		{
			aSource = gameObject.AddComponent<AudioSource>();
		}
	}

	private void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		if (collisionInfo.gameObject.GetComponent<Rigidbody2D>() != null)
		{
			Rigidbody2D collideRB = collisionInfo.gameObject.GetComponent<Rigidbody2D>();
			Vector2 velocity = collideRB.velocity;
			Vector2 normal = collisionInfo.contacts[0].normal;

			// Only the normal part counts: velocity (3, -4), normal (0, 1) and Bounce 0.5 give 0.5
			// × 2 × -4 × (0, 1) = (0, -4); as an impulse, its velocity change is divided by mass.
			Vector2 Bounciness = Bounce * (2 * (Vector2.Dot(velocity, normal) * normal));

			collideRB.AddForce(Bounciness, ForceMode2D.Impulse);

			if (anim != null)
			{
				anim.Play(BounceAnimationName);
			}

			if (BounceSounds.Length > 0)
			{
				int index = Random.Range(0, BounceSounds.Length);
				AudioClip clip = BounceSounds[index];

				aSource.clip = clip;
				aSource.Play();
			}
		}
	}
}

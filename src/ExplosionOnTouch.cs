/*
 * Makes an object a one-shot bomb. Its first 2D collision plays an optional warning sound and
 * trims a player's horizontal speed. It then starts a coroutine that, after a short delay, pushes
 * rigidbodies in range away from the bomb, spawns the explosion effect and hides the bomb.
 * IsExploding stops later collisions from starting a second blast.
 */
using UnityEngine;
using System.Collections;

public class ExplosionOnTouch : MonoBehaviour {
    public GameObject ExplosionAnimation;
    public AudioClip PreExplosionSound;
    public AudioClip PostExplosionSound;
    public float BombRange;
    public float BombForce;
    /// <summary>
    /// Seconds between the triggering collision and the blast.
    /// </summary>
    float ExplosionDelay = 0.2f;

    private AudioSource aSource;
    private Vector2 BombPosition;
    private bool IsExploding;

    void Start () {
        aSource = gameObject.GetComponent<AudioSource> ();
        float x = gameObject.transform.position.x;
        float y = gameObject.transform.position.y;
        // The blast centre is fixed here, so the bomb explodes at its starting point even if it
        // has moved since.
        BombPosition = new Vector2 (x, y);
    }

    void OnCollisionEnter2D (Collision2D other) {
        if (!IsExploding) {
            if (PreExplosionSound != null) {
                aSource.PlayOneShot (PreExplosionSound);
            }

            // If it is a player, slow them a bit otherwise they own the level.
            if (other.gameObject.tag == "Player") {
                Rigidbody2D Player = other.gameObject.GetComponent<Rigidbody2D> ();
                Vector2 v = Player.velocity;
                // Keeps 90% of horizontal speed, e.g. 10 becomes 9; vertical speed is unchanged.
                Player.velocity = new Vector2 (v.x * 0.9f, v.y);
            }

            IsExploding = true;

            StartCoroutine (Explosion ());
        }
    }

    IEnumerator Explosion () {
        yield return new WaitForSeconds (ExplosionDelay);

        // A zero cast direction gathers every collider touching the circle of radius BombRange.
        RaycastHit2D[] hits = Physics2D.CircleCastAll (BombPosition, BombRange, Vector2.zero, 10f);

        Vector3 explSpawnPos = new Vector3 (BombPosition.x, BombPosition.y, 0);

        if (PostExplosionSound != null) {
            aSource.PlayOneShot (PostExplosionSound);
        }

        Instantiate (ExplosionAnimation, explSpawnPos, Quaternion.identity);

        // The sprite and collider are switched off, but the object is kept until the Destroy call
        // below.
        GetComponent<SpriteRenderer> ().enabled = false;
        GetComponent<PolygonCollider2D> ().enabled = false;

        foreach (RaycastHit2D hit in hits) {
            if (hit.collider != null) {
                if (hit.collider.tag != "Ignore Explosion" && hit.rigidbody != null) {
                    Vector2 dir = new Vector2 (hit.transform.position.x, hit.transform.position.y) - BombPosition;
                    float magnitude = dir.magnitude;
                    // A unit direction makes the impulse the same size at any distance, e.g. dir
                    // (3,4) gives normal (0.6,0.8).
                    Vector2 normal = dir / magnitude;
                    hit.rigidbody.AddForceAtPosition (normal * BombForce, hit.point, ForceMode2D.Impulse);
                }
            }
        }

        // The destroy delay is the warning clip's length, or 0 when there is no warning clip.
        Destroy (gameObject, PreExplosionSound != null ? PreExplosionSound.length : 0);
    }
}

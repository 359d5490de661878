using UnityEngine;

/// <summary>
/// Stops the player dead, the first time only, by clearing both its linear velocity and its spin.
/// </summary>
public class StopOnTouch : MonoBehaviour {
    private bool IsUsed;

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player" && !IsUsed)
        {
            Rigidbody2D player = other.gameObject.GetComponent<Rigidbody2D>();
            player.velocity = new Vector2(0, 0);
            player.angularVelocity = 0;
            IsUsed = true;
        }
    }
}

using UnityEngine;

public class BoostSpeedOnTouch : MonoBehaviour
{
	public float SpeedMultiplier = 1.5f;
	public float UpperSpeedThreshold = 7.0f;
	public float LowerSpeedThreshold = -7.0f;

	/// <summary>
	/// Pushes along x by SpeedMultiplier, in the body's own direction, only while the result stays
	/// within the thresholds; e.g. vx 3 becomes 4.5, vx -3 becomes -4.5, vx 6 gets none since 7.5 is
	/// not below 7.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collisionInfo)
	{
		if (collisionInfo.collider.GetComponent<Rigidbody2D>() != null)
		{
			Rigidbody2D attachedRigidBody = collisionInfo.collider.GetComponent<Rigidbody2D>();
			float xVelocity = attachedRigidBody.velocity.x;
			float yVelocity = attachedRigidBody.velocity.y;

			float boostedXVelocity = xVelocity + Mathf.Sign(xVelocity) * SpeedMultiplier;

			// The target velocity keeps the body's own y velocity.
			Vector2 targetVelocity = new Vector2(xVelocity, yVelocity);

			if (xVelocity > 0)
			{
				if (boostedXVelocity < UpperSpeedThreshold)
				{
					targetVelocity.x = boostedXVelocity;
				}
			}
			else if (boostedXVelocity > LowerSpeedThreshold)
			{
				targetVelocity.x = boostedXVelocity;
			}

			if(targetVelocity.x != xVelocity)
			{
				attachedRigidBody.AddForce((targetVelocity - attachedRigidBody.velocity) * attachedRigidBody.mass, ForceMode2D.Impulse);
			}
		}
	}
}

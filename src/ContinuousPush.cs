/*
 * Pushes each rigidbody inside this trigger with a steady force in one compass direction. Trigger
 * stay and exit keep the list of bodies inside, and FixedUpdate applies Force to each of them
 * every physics step.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContinuousPush : MonoBehaviour
{
	public float Force = 3;
	public WindDirection Direction;

	private List<Rigidbody2D> RigidBodiesInCloud;

	public ContinuousPush()
	{
		RigidBodiesInCloud = new List<Rigidbody2D>();
	}

	public void OnTriggerStay2D(Collider2D other)
	{
		if (other.GetComponent<Rigidbody2D>() != null)
		{
			Rigidbody2D otherRigidBody = other.GetComponent<Rigidbody2D>();
			// Stay fires every physics step while the body overlaps, so the Contains check keeps
			// each body listed once.
			if (!RigidBodiesInCloud.Contains(otherRigidBody))
			{
				RigidBodiesInCloud.Add(otherRigidBody);
			}
		}
	}

	public void OnTriggerExit2D(Collider2D other)
	{
		if (other.GetComponent<Rigidbody2D>() != null)
		{
			Rigidbody2D otherRigidBody = other.GetComponent<Rigidbody2D>();
			RigidBodiesInCloud.Remove(otherRigidBody);
		}
	}

	public void FixedUpdate()
	{
		if (RigidBodiesInCloud.Count > 0)
		{
			foreach (Rigidbody2D body in RigidBodiesInCloud)
			{
				switch (Direction)
				{
					case WindDirection.EAST:
						// AddForce without a mode applies continuous force, so heavier bodies
						// accelerate less.
						body.AddForce(Force * Vector2.right);
						break;
					case WindDirection.WEST:
						body.AddForce(-Force * Vector2.right);
						break;
					case WindDirection.NORTH:
						body.AddForce(Force * Vector2.up);
						break;
					case WindDirection.SOUTH:
						body.AddForce(-Force * Vector2.up);
						break;
					default:
						Debug.Log("No valid Direction");
						break;
				}
			}
		}
	}

	public enum WindDirection
	{
		EAST,
		WEST,
		NORTH,
		SOUTH
	}
}

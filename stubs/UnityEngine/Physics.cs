// Stand-in for the Unity engine's 2D physics: bodies keep velocity, spin and mass, and forces change
// the velocity; moving bodies and finding contacts is the engine's and is not rebuilt (the host
// reports contacts through Host.Trigger and Host.Collide).
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;

		/// <summary>Impulse: by force / mass; Force: by force / mass over one fixed step.</summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
			velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);

		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force) => AddForce(force, mode);
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
	}

	public class CircleCollider2D : Collider2D { }
	public class BoxCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D { }

	public struct ContactPoint2D
	{
		public Vector2 normal { get; internal set; }
	}

	public class Collision2D
	{
		internal Collision2D(Collider2D other, Vector2 normal)
		{
			collider = other;
			contacts = new[] { new ContactPoint2D { normal = normal } };
		}

		public Collider2D collider { get; }
		public GameObject gameObject => collider.gameObject;
		public ContactPoint2D[] contacts { get; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody => collider.attachedRigidbody;
		public Transform transform => collider.transform;
		public Vector2 point => collider.transform.position;
	}

	public static class Physics2D
	{
		/// <summary>With a zero direction: every enabled collider whose centre lies within the radius.</summary>
		public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance) =>
			Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>())
				.Where(c => c.enabled && ((Vector2)c.transform.position - origin).magnitude <= radius)
				.Select(c => new RaycastHit2D { collider = c }).ToArray();
	}
}

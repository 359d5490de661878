// Replacement for the DebugExtension helper, which no registry serves: DebugCircle draws the circle of
// the given radius around the given axis as line segments through Debug.DrawLine.
using UnityEngine;

public static class DebugExtension
{
	public static void DebugCircle(Vector3 position, Vector3 up, Color color, float radius = 1, float duration = 0, bool depthTest = true)
	{
		Vector3 axis = up.normalized;
		Vector3 a = Vector3.Cross(axis, Mathf.Abs(axis.x) < 0.9f ? Vector3.right : Vector3.up).normalized;
		Vector3 b = Vector3.Cross(axis, a);
		Vector3 last = position + a * radius;
		for (int i = 1; i <= 36; i++)
		{
			float angle = i * Mathf.PI / 18;
			Vector3 next = position + (a * Mathf.Cos(angle) + b * Mathf.Sin(angle)) * radius;
			Debug.DrawLine(last, next, color, duration, depthTest);
			last = next;
		}
	}
}

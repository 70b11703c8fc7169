// Stand-in for the Unity engine: box colliders, bodies and the camera, with no simulation: bodies
// move only when a script or the host sets a position.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// A box centred on the transform's position.
	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		// How far along the ray it enters the box; infinity where it misses.
		internal float Enter (Ray ray) {
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i], low = transform.position[i] - size[i] / 2, high = low + size[i];
				if (d == 0) {
					if (o < low || o > high) return float.PositiveInfinity;
					continue;
				}
				float a = (low - o) / d, b = (high - o) / d;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : float.PositiveInfinity;
		}

		internal float Distance (Vector3 point) {
			float sum = 0;
			for (int i = 0; i < 3; i++) {
				float e = Math.Max(Math.Abs(point[i] - transform.position[i]) - size[i] / 2, 0);
				sum += e * e;
			}
			return (float)Math.Sqrt(sum);
		}
	}

	public class Collision {
		public GameObject gameObject;
		internal Collision (GameObject other) { gameObject = other; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		public void AddForce (Vector3 force, ForceMode mode) { velocity = velocity + force / mass; }
		public void AddRelativeForce (Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }

		// Away from the centre, less with distance, nothing beyond the radius.
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 d = transform.position - explosionPosition;
			float m = d.magnitude;
			if (m <= explosionRadius)
				AddForce((m == 0 ? Vector3.up : d / m) * explosionForce * (1 - m / explosionRadius), ForceMode.Impulse);
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static IEnumerable<Collider> Colliders () {
			return Engine.Objects().Select(g => g.GetComponent<Collider>()).Where(c => c != null);
		}

		// The nearest collider that the ray crosses.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			foreach (Collider c in Colliders()) {
				float t = c.Enter(ray);
				if (t <= maxDistance && !float.IsInfinity(t)) {
					maxDistance = t;
					hitInfo.collider = c;
					hitInfo.point = ray.origin + ray.direction * t;
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Colliders().Where(c => c.Distance(position) <= radius).ToArray();
		}
	}

	// Orthographic, looking along its forward axis; orthographicSize is half the screen's height in
	// world units.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject g = Engine.Objects().Find(o => o.tag == "MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		float unit { get { return orthographicSize * 2 / Screen.height; } }

		public Ray ScreenPointToRay (Vector3 position) {
			Vector3 side = new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0);
			return new Ray(transform.position + transform.rotation * side, transform.rotation * new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 l = transform.rotation.inverse * (position - transform.position);
			return new Vector3(l.x / unit + Screen.width / 2f, l.y / unit + Screen.height / 2f, l.z);
		}
	}
}

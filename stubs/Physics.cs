// Stand-in for Unity's physics and camera (UnityEngine): sphere colliders around their transforms,
// rays and sphere casts over them, and trigger messages when two begin to overlap. No simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Behaviour {
		public float radius = 0.5f;
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
	}

	public struct LayerMask {
		public int value;
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction){
			this.origin = origin;
			this.direction = direction / direction.magnitude;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720 in this stub; Unity reports the real screen's size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour {
		public static Camera main {
			get {
				GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position){
			// The spread ignores the camera's field of view, unlike Unity: the top edge of the
			// screen is always half a unit up per unit ahead.
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) / Screen.height, (position.y - Screen.height / 2f) / Screen.height, 1);
			return new Ray(transform.position, transform.rotation * offset);
		}
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// The nearest collider on the ray; one that holds the ray's origin is not hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask){
			RaycastHit[] hits = Cast(ray, 0, maxDistance, layerMask, false);
			hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}

		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask){
			return Cast(ray, radius, maxDistance, layerMask, true);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1){
			return Colliders(layerMask).Where(c => Vector3.Distance(c.transform.position, position) <= c.radius + radius).ToArray();
		}

		static IEnumerable<Collider> Colliders(int layerMask){
			return Host.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
				.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
		}

		static RaycastHit[] Cast(Ray ray, float radius, float maxDistance, int layerMask, bool fromInside){
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders(layerMask)){
				Vector3 toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction), reach = c.radius + radius;
				float miss = Vector3.Dot(toCentre, toCentre) - along * along;
				bool inside = toCentre.magnitude <= reach;
				if (inside ? !fromInside : along < 0 || miss > reach * reach) continue;
				float distance = inside ? 0 : along - (float)Math.Sqrt(reach * reach - miss);
				if (distance <= maxDistance) hits.Add(new RaycastHit { collider = c, point = ray.origin + ray.direction * distance, distance = distance });
			}
			return hits.ToArray();
		}

		// OnTriggerEnter to both objects of each pair of colliders that began to overlap.
		internal static void Triggers(){
			Collider[] all = Colliders(-1).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++){
				for (int j = i + 1; j < all.Length; j++){
					// Any two enabled colliders that overlap count here; Unity sends
					// OnTriggerEnter only when one is a trigger and a rigidbody is involved.
					if (Vector3.Distance(all[i].transform.position, all[j].transform.position) < all[i].radius + all[j].radius) now.Add((all[i], all[j]));
				}
			}
			(Collider, Collider)[] entered = now.Where(pair => !touching.Contains(pair)).ToArray();
			touching = now;
			foreach ((Collider a, Collider b) in entered){
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
		}
	}
}

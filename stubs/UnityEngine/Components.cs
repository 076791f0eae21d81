// Stand-in for the Unity engine: colliders, bodies, the camera, animation, sound and text. There is
// no physics simulation and no rendering: the host sends collisions and triggers as messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center, size = Vector3.one;

		public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class BoxCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		/// <summary>
		/// Moves, and stands on whatever lies below within the move (plus a small skin).
		/// </summary>
		public void Move(Vector3 motion)
		{
			Bounds b = bounds;
			RaycastHit hit;
			isGrounded = Physics.Raycast(new Ray(b.center, Vector3.down), out hit, b.extents.y - motion.y + 0.01f);
			transform.position += motion;
			if (isGrounded)
				transform.position += Vector3.up * (hit.point.y - b.min.y - motion.y);
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		bool sleeping;

		public void Sleep()
		{
			sleeping = true;
			velocity = Vector3.zero;
		}
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			WakeUp();
			velocity += force / mass;
		}

		/// <summary>
		/// Pushes away from position, weaker with distance, nothing beyond radius.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = transform.position - explosionPosition;
			if (d.magnitude > explosionRadius)
				return;
			WakeUp();
			velocity += (d.magnitude > 0 ? d.normalized : Vector3.up) * explosionForce * (1 - d.magnitude / explosionRadius) / mass;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled collider on an active object of the mask's layers.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = ~0)
		{
			hit = new RaycastHit();
			foreach (GameObject g in Engine.objects)
				foreach (Component c in g.components)
				{
					Collider col = c as Collider;
					float t;
					if (col != null && col.enabled && g.activeInHierarchy && (layerMask & 1 << g.layer) != 0 && col.bounds.Hit(ray, out t) && t <= distance)
					{
						distance = t;
						hit.collider = col;
						hit.point = ray.origin + ray.direction * t;
					}
				}
			return hit.collider != null;
		}
	}

	public static class LayerMask
	{
		/// <summary>Host side: the project's layer names by number.</summary>
		public static string[] names = new string[32];

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }
	}

	/// <summary>
	/// A screen point is an x, y offset from the camera; the camera looks along +z.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward);
		}
	}

	public class AnimationState
	{
		public float speed = 1, length = 1;
		internal bool playing;

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	/// <summary>
	/// Clips are known by name; a clip plays from Play or Blend until Stop or another Play.
	/// </summary>
	public class Animation : Behaviour
	{
		public string clip = "Default";
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		public bool Play() { return Play(clip); }
		public bool Play(string name)
		{
			Stop();
			this[name].playing = true;
			return true;
		}
		public void Blend(string name) { this[name].playing = true; }
		public bool IsPlaying(string name) { return this[name].playing; }
		public void Stop()
		{
			foreach (AnimationState s in states.Values)
				s.playing = false;
		}

		internal override Component Clone()
		{
			Animation a = (Animation)base.Clone();
			a.states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> s in states)
				a.states[s.Key] = s.Value.Copy();
			return a;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Host side: every clip played as a one-shot, in order.</summary>
		public List<AudioClip> played = new List<AudioClip>();

		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}
}

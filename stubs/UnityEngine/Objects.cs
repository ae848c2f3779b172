// A stand-in for the Unity engine: game objects, their components and the plain holders for
// what renders or plays. Nothing is drawn or heard; each holder keeps what the scripts set.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		/// <summary>A new object is part of the scene being put together, at the origin.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here: no OnEnable or OnDisable is called, unlike Unity, which
		/// calls them on the object's scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public bool CompareTag(string value) => tag == value;

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

		public Component AddComponent(System.Type type)
		{
			Component c = (Component)System.Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		/// <summary>Calls the method on every script of this object and of its children, as Unity does for active objects.</summary>
		public void BroadcastMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (GameObject o in Engine.Objects.ToArray())
				if (o.activeInHierarchy && o.transform.IsChildOf(transform))
					foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
						received |= Engine.Call(b, methodName, value);
			if (!received)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		Quaternion localRot = Quaternion.identity;
		Transform parentTransform;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting the parent keeps the world pose, as Unity does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 localPosition { get; set; }
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRot : parent.rotation * localRot;
			set => localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		public bool IsChildOf(Transform t) => this == t || (parent != null && parent.IsChildOf(t));
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Translate(Vector3 translation) => position = position + rotation * translation;

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude > 1e-5f)
				rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine up to its first yield now, the rest in later frames.</summary>
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>A box of the given size around its center, turned with its object; scale is not applied.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 ToLocal(Vector3 point) => Quaternion.Inverse(transform.rotation) * (point - transform.position) - center;

		internal bool Contains(Vector3 point)
		{
			Vector3 p = ToLocal(point);
			return Mathf.Abs(p.x) <= size.x / 2 && Mathf.Abs(p.y) <= size.y / 2 && Mathf.Abs(p.z) <= size.z / 2;
		}

		/// <summary>The world bounds of the box, as a min and max corner.</summary>
		internal (Vector3, Vector3) Bounds()
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = transform.position + transform.rotation * (center + new Vector3(
					(i & 1) == 0 ? -size.x / 2 : size.x / 2, (i & 2) == 0 ? -size.y / 2 : size.y / 2, (i & 4) == 0 ? -size.z / 2 : size.z / 2));
				min = new Vector3(System.Math.Min(min.x, c.x), System.Math.Min(min.y, c.y), System.Math.Min(min.z, c.z));
				max = new Vector3(System.Math.Max(max.x, c.x), System.Math.Max(max.y, c.y), System.Math.Max(max.z, c.z));
			}
			return (min, max);
		}
	}

	public class Collision { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		/// <summary>
		/// Nothing moves the body by this velocity in this stub, unlike Unity, where physics moves
		/// a body that is not kinematic.
		/// </summary>
		public Vector3 velocity;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		/// <summary>
		/// A name never set gives false with no warning here, unlike Unity, which also logs that
		/// the parameter does not exist.
		/// </summary>
		public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
	}

	/// <summary>Keeps the clip last played; clips never end.</summary>
	public class Animation : Behaviour
	{
		string playing;
		/// <summary>
		/// Any name is accepted and true returned, unlike Unity, which returns false when no clip
		/// of that name exists.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public bool IsPlaying(string animation) => playing == animation;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying turns true even with no clip and never turns false, unlike Unity, where it
		/// ends when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Material : Object { }

	public class Camera : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.black;
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}
}

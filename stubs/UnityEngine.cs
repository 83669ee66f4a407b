// Stands in for the Unity engine: the members the scripts call, Engine.Frame for its loop; no physics or rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> scene = new();
		internal static List<(float due, MonoBehaviour target, string method)> invokes = new();
		internal static List<(float due, GameObject target)> doomed = new();
		internal static HashSet<MonoBehaviour> started = new();
		internal static float now;

		public static void Reset() {
			scene.Clear();
			invokes.Clear();
			doomed.Clear();
		}

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			now += deltaTime;
			foreach(var b in Live<MonoBehaviour>().ToArray()) {
				if(started.Add(b)) {
					Call(b, "Start");
				}
				Call(b, "Update");
			}
			foreach(var i in invokes.Where(i => i.due <= now).ToList()) {
				invokes.Remove(i);
				if(i.target) {
					Call(i.target, i.method);
				}
			}
			foreach(var d in doomed.Where(d => d.due <= now).ToList()) {
				doomed.Remove(d);
				scene.Remove(d.target);
				d.target.dead = true;
				d.target.comps.ForEach(c => c.dead = true);
			}
		}

		internal static IEnumerable<T> Live<T>() {
			return scene.Where(g => g.active).SelectMany(g => g.comps).OfType<T>();
		}

		internal static void Call(object target, string method, params object[] args) {
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
		}
	}

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public record struct Quaternion(float x, float y, float z, float w) {
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public record struct Color(float r, float g, float b, float a);

	public static class Time {
		public static float deltaTime;
	}

	public class Object {
		internal bool dead;

		public static implicit operator bool(Object o) => o != null && !o.dead;

		public static void Destroy(GameObject obj, float t = 0) {
			Engine.doomed.Add((Engine.now + t, obj));
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			// The copy always starts active, and its components are shallow copies whose fields
			// still point at the original's objects; Unity keeps the active state and remaps
			// references within the copy.
			var copy = new GameObject { tag = original.tag, transform = new Transform { position = position, rotation = rotation } };
			foreach(var c in original.comps) {
				copy.Add((Component)c.MemberwiseClone());
			}
			return copy;
		}

		public static T FindObjectOfType<T>() => Engine.Live<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform = new Transform();
		internal List<Component> comps = new();

		public GameObject() {
			Engine.scene.Add(this);
		}

		internal Component Add(Component c) {
			c.gameObject = this;
			comps.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

		public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.active && g.tag == tag);

		/// <summary>
		/// A message that no component handles is dropped silently here, where Unity by default
		/// reports an error.
		/// </summary>
		public void SendMessage(string method, object arg) {
			foreach(var c in comps.ToArray()) {
				Engine.Call(c, method, arg);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((Engine.now + time, this, methodName));
		}
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class Collider : Component { }

	public class Collision { public GameObject gameObject; }

	public class Rigidbody : Component {
		public Vector3 velocity;

		/// <summary>
		/// Force goes straight into velocity, ignoring mass and time, unlike Unity's default force
		/// mode.
		/// </summary>
		public void AddForce(Vector3 f) => velocity = new Vector3(velocity.x + f.x, velocity.y + f.y, velocity.z + f.z);
	}

	public class Light : Component { public float range; }

	public class Animator : Component { }

	public class AudioSource : Component {
		public float pitch;
		public bool isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public class SpriteRenderer : Component { public Color color; }

	public static class Physics {
		public static Collider[] OverlapSphere(Vector3 p, float radius) {
			return Engine.Live<Collider>().Where(c => {
				var d = c.transform.position;
				// Only the object's position is tested here, not the collider's shape as in Unity.
				return (d.x - p.x) * (d.x - p.x) + (d.y - p.y) * (d.y - p.y) + (d.z - p.z) * (d.z - p.z) <= radius * radius;
			}).ToArray();
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live in memory for this process only, where Unity keeps them between runs.
		/// </summary>
		static Dictionary<string, float> floats = new();

		public static float GetFloat(string key) => floats.GetValueOrDefault(key);

		public static void SetFloat(string key, float value) => floats[key] = value;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }

	public class Slider : Component { public float value; }
}

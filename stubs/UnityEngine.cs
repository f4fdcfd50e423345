// Stand-in for the Unity engine's scripting types that the game's scripts use: objects, components,
// transforms, the animator, audio, physics flags and the static services. Only the members that the
// scripts, the host and the tests call are here; Engine.cs runs the frames that drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI {}
namespace UnityEngine.Advertisements {}

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy (GameObject obj, float t = 0) => Engine.After (t, obj, obj.Remove);

		/// <summary>
		/// The effects cloned here carry no scripts, so the copy takes the name, tag and place.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject (original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// As in Unity, a destroyed object reads as null.
		/// </summary>
		static bool Alive (Object o) => o is not null && !o.destroyed;
		public static bool operator == (Object a, Object b) => Alive (a) ? ReferenceEquals (a, b) : !Alive (b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => Alive (o);
		public override bool Equals (object o) => base.Equals (o);
		public override int GetHashCode () => base.GetHashCode ();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		/// <summary>
		/// Adds what the type requires first; as Unity's serializer does, fills the null serialized
		/// fields of [Serializable] class type, then calls Awake.
		/// </summary>
		Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (!components.Any (required.type.IsInstanceOfType))
					AddComponent (required.type);
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			if (c is Transform t) {
				components.Remove (transform);
				transform = t;
			}
			components.Add (c);
			foreach (var f in type.GetFields (Engine.flags))
				if ((f.IsPublic || f.IsDefined (typeof (SerializeField), false)) && f.GetValue (c) == null
				    && f.FieldType.IsDefined (typeof (SerializableAttribute), false) && f.FieldType.GetConstructor (Type.EmptyTypes) != null)
					f.SetValue (c, Activator.CreateInstance (f.FieldType));
			Engine.Call (c, "Awake");
			return c;
		}

		/// <summary>
		/// Calls the method on every script of the object; the host sends contacts this way.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (var c in components.ToArray ())
				c.GetType ().GetMethod (methodName, Engine.flags)?.Invoke (c, new [] { value });
		}

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();

		internal void Remove ()
		{
			destroyed = true;
			components.ForEach (c => c.destroyed = true);
			Engine.objects.Remove (this);
			for (int i = transform.childCount - 1; i >= 0; i--)
				transform.GetChild (i).gameObject.Remove ();
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal bool started;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, Engine.flags).Invoke (this, null));

		/// <summary>
		/// Runs to the first yield now; a WaitForSeconds resumes it after that much scaled time,
		/// anything else on the next frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ())
				Engine.After (routine.Current is WaitForSeconds wait ? wait.seconds : 0, this, () => StartCoroutine (routine));
		}

		public void Invoke (string methodName, float time) => Engine.After (time, this, () => GetType ().GetMethod (methodName, Engine.flags).Invoke (this, null));
		public static void print (object message) => Console.WriteLine (message);
	}

	public abstract class StateMachineBehaviour
	{
		public virtual void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
		public virtual void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {}
	}

	public struct AnimatorStateInfo {}

	/// <summary>
	/// World place and turn follow the parent; scale is the object's own.
	/// </summary>
	public class Transform : Component
	{
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : parentTransform.rotation.inverse * (value - parentTransform.position);
		}

		public Quaternion rotation {
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : parentTransform.rotation.inverse * value;
		}

		public Vector3 forward => rotation * new Vector3 (0, 0, 1);
		public Vector3 up => rotation * Vector3.up;

		/// <summary>
		/// Setting the parent keeps the world place and turn.
		/// </summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
	}

	public class RectTransform : Transform {}

	/// <summary>
	/// The animator controller: parameters kept by id, and the states that the host attaches to a
	/// parameter's name. A trigger or a bool set to true enters its state, a bool set to false leaves
	/// it, and a trigger's state leaves by itself one second later.
	/// </summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float> ();
		readonly Dictionary<int, bool> bools = new Dictionary<int, bool> ();
		readonly Dictionary<int, List<StateMachineBehaviour>> states = new Dictionary<int, List<StateMachineBehaviour>> ();
		readonly HashSet<int> entered = new HashSet<int> ();

		public static int StringToHash (string name)
		{
			uint hash = 2166136261;
			foreach (char c in name)
				hash = (hash ^ c) * 16777619;
			return (int)hash;
		}

		public void SetFloat (int id, float value) => floats [id] = value;
		public float GetFloat (int id) => floats.GetValueOrDefault (id);
		public bool GetBool (string name) => bools.GetValueOrDefault (StringToHash (name));
		public void SetBool (string name, bool value) => SetBool (StringToHash (name), value);

		public void SetBool (int id, bool value)
		{
			bools [id] = value;
			if (value)
				Enter (id);
			else if (entered.Remove (id))
				states [id].ForEach (b => b.OnStateExit (this, new AnimatorStateInfo (), 0));
		}

		public void SetTrigger (string name)
		{
			int id = StringToHash (name);
			if (Enter (id))
				Engine.After (1, this, () => SetBool (id, false));
		}

		bool Enter (int id)
		{
			if (!states.ContainsKey (id) || !entered.Add (id))
				return false;
			states [id].ForEach (b => b.OnStateEnter (this, new AnimatorStateInfo (), 0));
			return true;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) => new AnimatorStateInfo ();

		/// <summary>
		/// The host's part: the state that the parameter enters carries the behaviour.
		/// </summary>
		public void AddState (string parameter, StateMachineBehaviour behaviour)
		{
			int id = StringToHash (parameter);
			if (!states.ContainsKey (id))
				states [id] = new List<StateMachineBehaviour> ();
			states [id].Add (behaviour);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake, loop;
		public int priority;
		public float pitch, volume;
		public void PlayOneShot (AudioClip clip, float volumeScale) {}
		public void Play () {}
	}

	public class AudioClip : Object {}
	public class Material : Object {}
	public class Sprite : Object {}

	public class SkinnedMeshRenderer : Component
	{
		public Material material;
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	/// <summary>
	/// Falls under gravity while it is on and nothing is frozen.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool useGravity;
		public RigidbodyConstraints constraints;
		float fallSpeed;

		void FixedUpdate ()
		{
			if (!useGravity || constraints != RigidbodyConstraints.None)
				return;
			fallSpeed += 9.81f * Time.deltaTime;
			transform.position -= Vector3.up * (fallSpeed * Time.deltaTime);
		}
	}

	public class Collider : Component {}
	public class Collision {}
	public class Animation : Behaviour {}
	public class EllipsoidParticleEmitter : Component {}

	public class SerializeField : Attribute {}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) {}
	}

	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent (Type type) => this.type = type;
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) {}
	}

	public static class Random {}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime => Engine.step * timeScale;
	}

	public static class Application
	{
		public static int loadedLevel => Engine.scene;
		public static void LoadLevel (int index) => Engine.next = index;
		public static void LoadLevel (string name) => Engine.next = Engine.IndexOf (name);
		public static void Quit () => Engine.quit = true;
		public static void OpenURL (string url) => Console.WriteLine ("open " + url);
	}

	public static class PlayerPrefs
	{
		public static int GetInt (string key, int defaultValue = 0) => Engine.prefs.GetValueOrDefault (key, defaultValue);
		public static void SetInt (string key, int value) => Engine.prefs [key] = value;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) => Engine.keys.Contains (key);
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}
}

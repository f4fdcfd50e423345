// Stand-in for the part of the Unity engine that runs a game, which the host and the tests drive:
// scenes in build order, the frame that calls the scripts' messages, invokes, coroutine waits and
// delayed destroys on scaled time, the keys of a frame, and the saved PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Seconds of one frame at time scale 1.
		/// </summary>
		public const float step = 0.02f;
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		static readonly List<(float at, Object owner, Action action)> timers = new List<(float, Object, Action)> ();
		static float time;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly SortedDictionary<string, int> prefs = new SortedDictionary<string, int> ();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static int scene = -1, next = -1;
		public static bool quit;

		public static void AddScene (string name, Action build) => scenes.Add ((name, build));
		public static string sceneName => scene < 0 ? "" : scenes [scene].name;
		internal static int IndexOf (string name) => scenes.FindIndex (s => s.name == name);

		/// <summary>
		/// Runs the action after the seconds of scaled time, unless its owner is gone by then.
		/// </summary>
		internal static void After (float seconds, Object owner, Action action) => timers.Add ((time + seconds, owner, action));

		/// <summary>
		/// Starts over: no objects, scenes, timers, keys or saved values, and time running.
		/// </summary>
		public static void Reset ()
		{
			objects.ToList ().ForEach (o => o.Remove ());
			scenes.Clear ();
			timers.Clear ();
			prefs.Clear ();
			keys.Clear ();
			scene = next = -1;
			quit = false;
			Time.timeScale = 1;
			RenderSettings.fog = AudioListener.pause = false;
		}

		public static void Run (float seconds)
		{
			for (int frames = (int)MathF.Round (seconds / step); frames > 0; frames--)
				Frame ();
		}

		/// <summary>
		/// One frame: Start for what has not started, FixedUpdate unless time is stopped, Update,
		/// OnAnimatorMove on objects with an Animator, LateUpdate, then the timers that are due, and a
		/// scene asked for loads at its end.
		/// </summary>
		public static void Frame ()
		{
			foreach (var c in Live ())
				if (!c.started) {
					c.started = true;
					Call (c, "Start");
				}
			if (Time.timeScale > 0)
				Send ("FixedUpdate");
			Send ("Update");
			foreach (var c in Live ())
				if (c.GetComponent<Animator> () != null)
					Call (c, "OnAnimatorMove");
			Send ("LateUpdate");
			time += Time.deltaTime;
			// Within a thousandth of a second, so that the sum of frames meets a whole wait.
			var due = timers.Where (t => t.at <= time + 0.001f).OrderBy (t => t.at).ToList ();
			timers.RemoveAll (due.Contains);
			foreach (var t in due)
				if (t.owner)
					t.action ();
			keys.Clear ();
			if (next >= 0) {
				objects.ToList ().ForEach (o => o.Remove ());
				timers.Clear ();
				scene = next;
				next = -1;
				scenes [scene].build ();
			}
		}

		/// <summary>
		/// The live components of active objects, behaviours only while enabled.
		/// </summary>
		static IEnumerable<Component> Live ()
		{
			foreach (var o in objects.ToArray ())
				foreach (var c in o.components.ToArray ())
					if (c && o.activeInHierarchy && (c is not Behaviour b || b.enabled))
						yield return c;
		}

		static void Send (string message)
		{
			foreach (var c in Live ())
				Call (c, message);
		}

		internal static void Call (Component c, string message) => c.GetType ().GetMethod (message, flags, Type.EmptyTypes)?.Invoke (c, null);
	}
}

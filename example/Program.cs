/*
 * Drives the game from standard input. Start resets the engine, registers the scenes and queues
 * scene 0. Each later line goes through Run, which splits it on spaces and dispatches on the first
 * word. Only wait advances time; the other commands change state that the following frames read,
 * so their effect shows after a wait. An exception inside a command is printed and the loop goes
 * on, so one bad line does not end the run.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Does the engine's part: loads the first scene, then turns each typed command into the player's
/// touches, keys, joystick and contacts, until the input ends or the game quits.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Start ();
		string line;
		// The quit check comes first, so once Application.Quit sets Engine.quit no further line is
		// read.
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Start ()
	{
		Engine.Reset ();
		Scenes.Register ();
		Application.LoadLevel (0);
		// LoadLevel only records the index, and the scene is built at the end of this frame;
		// without it the first commands would find no objects.
		Engine.Frame ();
	}

	public static void Run (string line)
	{
		// With RemoveEmptyEntries, repeated spaces count as one gap, and a blank line gives an
		// empty array, which the null case below ignores.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// GameObject.Find sees only objects active in the hierarchy, so a hidden panel counts as
		// absent. A missing word throws IndexOutOfRangeException, which is caught below like any
		// other failure.
		GameObject Find (int i) => GameObject.Find (words [i]) ?? throw new ArgumentException ("no object " + words [i]);
		// Invariant culture, so 0.5 parses the same whatever the machine's locale.
		float Number (int i) => float.Parse (words [i], CultureInfo.InvariantCulture);
		try {
			switch (words.FirstOrDefault ()) {
			case null:
				break;
			case "wait":
				// Runs Round(seconds / 0.02) frames: wait 1 runs 50 frames, and wait 0.01 runs
				// none, since MathF.Round(0.5) rounds to even.
				Engine.Run (Number (1));
				break;
			case "click":
				Click (Find (1), words [2], words.Skip (3).FirstOrDefault ());
				break;
			case "key":
				// Engine.keys is cleared at the end of every frame, so GetKeyDown sees the key
				// only during the next frame that a wait runs.
				Engine.keys.Add (Enum.Parse<KeyCode> (words [1]));
				break;
			case "axis":
				// The value stays in the axis dictionary until it is set again, so a held joystick
				// needs only one axis command.
				CrossPlatformInputManager.SetAxis (words [1], Number (2));
				break;
			case "param":
				Find (1).GetComponent<Animator> ().SetFloat (Animator.StringToHash (words [2]), Number (3));
				break;
			case "touch":
			case "leave":
				// Each side gets the other's collider, and SendMessage calls every component's
				// method of that name, private ones included.
				string message = words [0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit";
				GameObject a = Find (1), b = Find (2);
				a.SendMessage (message, b.GetComponent<Collider> ());
				b.SendMessage (message, a.GetComponent<Collider> ());
				break;
			case "show":
				Show ();
				break;
			default:
				Console.WriteLine ("unknown command " + words [0]);
				break;
			}
		} catch (Exception e) {
			// Click calls through MethodInfo.Invoke, which wraps the method's own exception in a
			// TargetInvocationException, so the inner message is the one printed.
			Console.WriteLine ((e.InnerException ?? e).Message);
		}
	}

	/// <summary>
	/// A button or an animation event: the public method of the first script that has it, with an
	/// int argument where it parses, else a string.
	/// </summary>
	static void Click (GameObject o, string method, string arg)
	{
		// Components are searched in the order they were added, so when two scripts share the
		// method name, the first one added gets the call.
		var script = o.GetComponents<MonoBehaviour> ().FirstOrDefault (c => c.GetType ().GetMethod (method) != null)
			?? throw new ArgumentException ("no method " + method + " on " + o.name);
		// "click o m 3" passes the int 3, and "click o m abc" passes the string; with no argument
		// nothing is passed. The target's parameters must match, or Invoke throws.
		object[] args = arg == null ? new object[0] : new [] { int.TryParse (arg, out int n) ? n : (object)arg };
		script.GetType ().GetMethod (method).Invoke (script, args);
	}

	static void Show ()
	{
		// Engine.objects is in creation order, so lines follow the order in which the scene built
		// its objects.
		foreach (var o in Engine.objects.Where (o => o.activeInHierarchy))
			Console.WriteLine (o.name
				+ (o.GetComponent<Text> () is Text t ? " text=" + t.text : "")
				+ (o.GetComponent<Button> () is Button b ? " interactable=" + b.interactable : "")
				+ (o.GetComponent<Image> () is Image i ? " fill=" + i.fillAmount.ToString ("F2", CultureInfo.InvariantCulture) : "")
				+ (o.GetComponent<SkinnedMeshRenderer> () is SkinnedMeshRenderer s ? " skin=" + s.material?.name : "")
				+ " at " + o.transform.position);
		// prefs is a SortedDictionary, so the keys print in alphabetical order.
		Console.WriteLine ("prefs: " + string.Join (" ", Engine.prefs.Select (p => p.Key + "=" + p.Value)));
		Console.WriteLine (FormattableString.Invariant ($"timeScale={Time.timeScale} fog={RenderSettings.fog} audioPaused={AudioListener.pause} scene={Engine.sceneName}"));
	}
}

// Stand-in for the Standard Assets' cross-platform input: the axes of the on-screen joystick, which
// the host sets.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string name) => axes.GetValueOrDefault (name);
		public static void SetAxis (string name, float value) => axes [name] = value;
	}
}

// Stand-in of Unity's Standard Assets (CrossPlatformInput): hands on to the engine's Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxisRaw(string name) { return Input.GetAxisRaw(name); }
		public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
	}
}

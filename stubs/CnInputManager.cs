// Small replacement for the CnControls input asset: its on-screen stick and buttons are read from
// the same axes, keys and buttons as UnityEngine.Input.
using UnityEngine;

namespace CnControls {
	public static class CnInputManager {
		public static float GetAxis (string axisName) => Input.GetAxis(axisName);

		public static bool GetButtonDown (string buttonName) => Input.IsDown(buttonName);
	}
}

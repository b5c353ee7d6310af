/*
 * Keeps on-screen axes in lists keyed by axis name and merges them into one reading. Controls
 * register an axis when they are enabled and unregister it when they are disabled. Reads for a
 * name with no registered axes fall through to Unity's Input, and button reads always do.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
	/// <summary>
	/// Axes from the on-screen controls registered under a name, else from the device.
	/// </summary>
	public static class CnInputManager
	{
		/// <summary>
		/// One list per name, so several controls can feed the same axis; a list stays in place,
		/// possibly empty, after its last axis is unregistered.
		/// </summary>
		private static Dictionary<string, List<VirtualAxis>> _axes = new Dictionary<string, List<VirtualAxis>>();

		public static void RegisterVirtualAxis(VirtualAxis virtualAxis)
		{
			if (!_axes.ContainsKey(virtualAxis.Name))
				_axes[virtualAxis.Name] = new List<VirtualAxis>();
			_axes[virtualAxis.Name].Add(virtualAxis);
		}

		public static void UnregisterVirtualAxis(VirtualAxis virtualAxis)
		{
			if (_axes.ContainsKey(virtualAxis.Name))
				_axes[virtualAxis.Name].Remove(virtualAxis);
		}

		// The registered axis farthest from zero gives the value.
		public static float GetAxis(string axisName)
		{
			List<VirtualAxis> axes;
			// An empty list counts as unregistered, so the device axis takes over again once every
			// control for that name is disabled.
			if (!_axes.TryGetValue(axisName, out axes) || axes.Count == 0)
				return Input.GetAxis(axisName);
			float value = 0;
			foreach (VirtualAxis axis in axes)
			{
				// With values -0.8 and 0.5 the result is -0.8; on equal magnitudes the strict
				// comparison keeps the earlier one, and all zeros give 0.
				if (Mathf.Abs(axis.Value) > Mathf.Abs(value))
					value = axis.Value;
			}
			return value;
		}

		public static bool GetButton(string buttonName)
		{
			return Input.GetButton(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return Input.GetButtonDown(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return Input.GetButtonUp(buttonName);
		}
	}
}

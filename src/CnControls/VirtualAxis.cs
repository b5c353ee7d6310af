/*
 * Holds a named float; SensitiveJoystick rewrites its Value after drags.
 */
using UnityEngine;

namespace CnControls
{
	public class VirtualAxis
	{
		public string Name { get; set; }
		public float Value { get; set; }

		public VirtualAxis(string name)
		{
			Name = name;
		}
	}
}

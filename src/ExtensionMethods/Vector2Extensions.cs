/*
 * Lifts a Vector2 into a Vector3 with z set to zero.
 */
using UnityEngine;

namespace ExtensionMethods
{
	public static class Vector2Extensions
	{
		public static Vector3 toXYZ(this Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}
}

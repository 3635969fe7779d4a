using System;
using UnityEngine;

[Serializable]
public class PlayerAnimation : MonoBehaviour
{
	/// <summary>
	/// The direction's heading in the horizontal plane in degrees, from forward (+z) toward right (+x):
	/// (3, 0, 4) gives 36.87.
	/// </summary>
	public static float HorizontalAngle(Vector3 direction)
	{
		return Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
	}
}

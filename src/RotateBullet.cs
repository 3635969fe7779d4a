using System;
using UnityEngine;

/// <summary>
/// Gives each bullet a random yaw between -180 and 180 degrees when it spawns.
/// </summary>
[Serializable]
public class RotateBullet : MonoBehaviour
{
	public virtual void Start()
	{
		transform.Rotate(new Vector3((float)0, UnityEngine.Random.Range((float)(-180), (float)180), (float)0));
	}

	public virtual void Main()
	{
	}
}

/*
 * Gives the object a random yaw between -180 and 180 degrees at start.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateBullet : MonoBehaviour
{
	public virtual void Start()
	{
		transform.Rotate(new Vector3(0, UnityEngine.Random.Range(-180f, 180f), 0));
	}

	public virtual void Main()
	{
	}
}

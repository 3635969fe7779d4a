/*
 * Spins the object about its own position, either at fixed rates on all three world axes or, when
 * manual is set, from Horizontal and Vertical input.
 */
using System;
using UnityEngine;
[Serializable]
public class rotater : MonoBehaviour
{
	public float xSpeed;
	public float ySpeed;
	public float zSpeed;
	public bool manual;
	
	public rotater()
	{
		xSpeed = 1;
		ySpeed = 1;
		zSpeed = 1;
	}
	
	public virtual void Update()
	{
		if (!manual)
		{
			// ySpeed drives the right axis and xSpeed the up axis; at the default 1, each turns 1
			// degree per second.
			transform.RotateAround(transform.position, Vector3.right, ySpeed * Time.deltaTime);
			transform.RotateAround(transform.position, Vector3.up, xSpeed * Time.deltaTime);
			transform.RotateAround(transform.position, Vector3.forward, zSpeed * Time.deltaTime);
		}
		else
		{
			if (Input.GetAxis("Horizontal") != 0)
			{
				transform.RotateAround(transform.position, Vector3.up, Input.GetAxis("Horizontal") * xSpeed * Time.deltaTime);
			}
			if (Input.GetAxis("Vertical") != 0)
			{
				transform.RotateAround(transform.position, Vector3.right, Input.GetAxis("Vertical") * ySpeed * Time.deltaTime);
			}
		}
	}
	public virtual void Main(){}
	
}

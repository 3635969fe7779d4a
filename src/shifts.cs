/*
 * An empty behaviour whose Update and Main do nothing.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class shifts : MonoBehaviour
{
	public shifts()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

/*
 * Requests a 1980 by 1080 fullscreen resolution when Main runs.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Fullscreen : MonoBehaviour
{
	public Fullscreen()
	{
	}

	public virtual void Main()
	{
		Screen.SetResolution(1980, 1080, true);
	}
}

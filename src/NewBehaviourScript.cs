/*
 * Draws a labelled box in the top-left corner with a button of the same size over it; clicking the
 * button opens an external web page.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class NewBehaviourScript : MonoBehaviour
{
	public NewBehaviourScript()
	{
	}

	public virtual void OnGUI()
	{
		GUI.Box(new Rect(25f, 20f, 150f, 200f), "More guns at");
		if (GUI.Button(new Rect(25f, 20f, 150f, 200f), "DorvaRix"))
		{
			Application.OpenURL("http://www.dorvarix.example/en");
		}
	}

	public virtual void Main()
	{
	}
}

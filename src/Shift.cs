/*
 * Describes one lighting step for a single subject object bound through setSubject. shiftChange
 * tweens over half the given hour length. A light subject has its colour tweened to the target
 * RGB; any other subject gets parallel alpha and RGB tweens on its material.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Shift
{
	private GameObject subject;

	public float targetAlpha;

	public float targetR;

	public float targetG;

	public float targetB;

	public int startHour;

	public bool isThisALight;

	public Shift()
	{
		isThisALight = true;
	}

	public virtual void setSubject(object remoteSubject)
	{
		subject = (GameObject)(remoteSubject is GameObject ? remoteSubject : RuntimeServices.Coerce(remoteSubject, typeof(GameObject)));
	}

	public virtual void shiftChange(object hourLength)
	{
		// isThisALight is true from the constructor, so a non-light subject needs it cleared.
		if (isThisALight)
		{
			Hash lightColor = new Hash();
			lightColor.Add("r", targetR);
			lightColor.Add("g", targetG);
			lightColor.Add("b", targetB);
			// The division goes through the dynamic runtime because hourLength is an object; e.g.
			// an hourLength of 60 gives a 30-second tween.
			lightColor.Add("time", RuntimeServices.InvokeBinaryOperator("op_Division", hourLength, 2));
			iTween.lightTo(subject, lightColor);
		}
		else
		{
			// The alpha tween has type fade and the RGB tween has type color, so neither ends the
			// other, and each writes only its own channels of the shared material.
			Hash fade = new Hash();
			fade.Add("alpha", targetAlpha);
			fade.Add("time", RuntimeServices.InvokeBinaryOperator("op_Division", hourLength, 2));
			iTween.fadeTo(subject, fade);
			Hash color = new Hash();
			color.Add("r", targetR);
			color.Add("g", targetG);
			color.Add("b", targetB);
			color.Add("time", RuntimeServices.InvokeBinaryOperator("op_Division", hourLength, 2));
			iTween.colorTo(subject, color);
		}
	}
}

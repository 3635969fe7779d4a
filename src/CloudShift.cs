/*
 * Holds one target RGB for two cloud objects. cloudSet binds the objects and must run before
 * shiftChange, which tweens both towards that colour over 1.25 times the given hour length.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CloudShift
{
	private GameObject lightClouds;

	private GameObject heavyClouds;

	public float targetR;

	public float targetG;

	public float targetB;

	public int startHour;

	public CloudShift()
	{
	}

	public virtual void cloudSet(object light, object heavy)
	{
		lightClouds = (GameObject)(light is GameObject ? light : RuntimeServices.Coerce(light, typeof(GameObject)));
		heavyClouds = (GameObject)(heavy is GameObject ? heavy : RuntimeServices.Coerce(heavy, typeof(GameObject)));
	}

	public virtual void shiftChange(object hourLength)
	{
		Hash lightColor = new Hash();
		lightColor.Add("r", targetR);
		lightColor.Add("g", targetG);
		lightColor.Add("b", targetB);
		// The multiplication goes through the dynamic runtime because hourLength is an object;
		// e.g. an hourLength of 40 gives a 50-second tween.
		lightColor.Add("time", RuntimeServices.InvokeBinaryOperator("op_Multiply", hourLength, 1.25f));
		// colorTo tweens a Light's colour if the cloud object has one, else its material's RGB
		// with alpha left alone.
		iTween.colorTo(lightClouds, lightColor);
		Hash heavyColor = new Hash();
		heavyColor.Add("r", targetR);
		heavyColor.Add("g", targetG);
		heavyColor.Add("b", targetB);
		heavyColor.Add("time", RuntimeServices.InvokeBinaryOperator("op_Multiply", hourLength, 1.25f));
		iTween.colorTo(heavyClouds, heavyColor);
	}
}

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

	/// <summary>
	/// Both cloud layers tween to one shared colour.
	/// </summary>
	public virtual void shiftChange(object hourLength)
	{
		GameObject lightTarget = lightClouds;
		Hash hash = new Hash();
		hash.Add("r", targetR);
		hash.Add("g", targetG);
		hash.Add("b", targetB);
		// The tween lasts 1.25 hour lengths, e.g. 60 gives 75, so it runs longer than one hour.
		hash.Add("time", RuntimeServices.InvokeBinaryOperator("op_Multiply", hourLength, 1.25f));
		iTween.colorTo(lightTarget, hash);
		GameObject heavyTarget = heavyClouds;
		Hash hash2 = new Hash();
		hash2.Add("r", targetR);
		hash2.Add("g", targetG);
		hash2.Add("b", targetB);
		hash2.Add("time", RuntimeServices.InvokeBinaryOperator("op_Multiply", hourLength, 1.25f));
		iTween.colorTo(heavyTarget, hash2);
	}
}

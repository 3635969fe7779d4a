using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// One lighting step for a subject. Lights tween colour; other objects tween alpha and colour
/// together.
/// </summary>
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
		// New shifts default to driving a light.
		isThisALight = true;
	}

	public virtual void setSubject(object remoteSubject)
	{
		subject = (GameObject)(remoteSubject is GameObject ? remoteSubject : RuntimeServices.Coerce(remoteSubject, typeof(GameObject)));
	}

	public virtual void shiftChange(object hourLength)
	{
		if (isThisALight)
		{
			GameObject lightTarget = subject;
			Hash hash = new Hash();
			hash.Add("r", targetR);
			hash.Add("g", targetG);
			hash.Add("b", targetB);
			// hourLength is divided by 2 through the Boo runtime, so any numeric type works. For
			// example, 60 gives a 30-second tween.
			hash.Add("time", RuntimeServices.InvokeBinaryOperator("op_Division", hourLength, 2));
			iTween.lightTo(lightTarget, hash);
		}
		else
		{
			// Alpha and colour run at the same time over the same half hour.
			GameObject fadeTarget = subject;
			Hash hash2 = new Hash();
			hash2.Add("alpha", targetAlpha);
			hash2.Add("time", RuntimeServices.InvokeBinaryOperator("op_Division", hourLength, 2));
			iTween.fadeTo(fadeTarget, hash2);
			GameObject colorTarget = subject;
			Hash hash3 = new Hash();
			hash3.Add("r", targetR);
			hash3.Add("g", targetG);
			hash3.Add("b", targetB);
			hash3.Add("time", RuntimeServices.InvokeBinaryOperator("op_Division", hourLength, 2));
			iTween.colorTo(colorTarget, hash3);
		}
	}
}

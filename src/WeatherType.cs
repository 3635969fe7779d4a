using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// One weather preset: alpha values for the cloud and rain layers, and intensities for the sun and
/// lightning lights.
/// </summary>
[System.Serializable]
public class WeatherType
{
	private GameObject lightClouds;

	public float lightCloudsAlpha;

	private GameObject heavyClouds;

	public float heavyCloudsAlpha;

	private GameObject sun;

	public float sunIntensity;

	private GameObject rain;

	public float rainAlpha;

	private GameObject lightning;

	public float lightningIntensity;

	public WeatherType()
	{
	}

	/// <summary>
	/// The parameter order starts with the sun, unlike the field order. Callers must pass objects
	/// in this order.
	/// </summary>
	public virtual void setSubjects(object remoteSun, object remoteLight, object remoteHeavy, object remoteRain, object remoteLightning)
	{
		lightClouds = (GameObject)(remoteLight is GameObject ? remoteLight : RuntimeServices.Coerce(remoteLight, typeof(GameObject)));
		heavyClouds = (GameObject)(remoteHeavy is GameObject ? remoteHeavy : RuntimeServices.Coerce(remoteHeavy, typeof(GameObject)));
		sun = (GameObject)(remoteSun is GameObject ? remoteSun : RuntimeServices.Coerce(remoteSun, typeof(GameObject)));
		rain = (GameObject)(remoteRain is GameObject ? remoteRain : RuntimeServices.Coerce(remoteRain, typeof(GameObject)));
		lightning = (GameObject)(remoteLightning is GameObject ? remoteLightning : RuntimeServices.Coerce(remoteLightning, typeof(GameObject)));
	}

	/// <summary>
	/// All five targets tween over one full hourlength, unscaled, so they finish together.
	/// </summary>
	public virtual void weatherChange(object hourlength)
	{
		GameObject lightTarget = lightClouds;
		Hash hash = new Hash();
		hash.Add("alpha", lightCloudsAlpha);
		hash.Add("time", hourlength);
		iTween.fadeTo(lightTarget, hash);
		GameObject heavyTarget = heavyClouds;
		Hash hash2 = new Hash();
		hash2.Add("alpha", heavyCloudsAlpha);
		hash2.Add("time", hourlength);
		iTween.fadeTo(heavyTarget, hash2);
		GameObject rainTarget = rain;
		Hash hash3 = new Hash();
		hash3.Add("alpha", rainAlpha);
		hash3.Add("time", hourlength);
		iTween.fadeTo(rainTarget, hash3);
		// The sun and lightning use intensityTo because they are lights. The other layers fade by
		// alpha.
		GameObject sunTarget = sun;
		Hash hash4 = new Hash();
		hash4.Add("intensity", sunIntensity);
		hash4.Add("time", hourlength);
		iTween.intensityTo(sunTarget, hash4);
		GameObject lightningTarget = lightning;
		Hash hash5 = new Hash();
		hash5.Add("intensity", lightningIntensity);
		hash5.Add("time", hourlength);
		iTween.intensityTo(lightningTarget, hash5);
	}
}

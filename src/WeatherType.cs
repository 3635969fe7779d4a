/*
 * Bundles the target look of one weather state: alphas for light clouds, heavy clouds and rain,
 * and intensities for the sun and lightning lights. setSubjects binds the five scene objects, and
 * weatherChange then starts one tween per object. All five tweens last hourlength seconds and run
 * side by side. Clouds and rain go through fadeTo, which fades a Light's intensity if the object
 * has one and its material alpha otherwise. The sun and lightning go straight to intensityTo and
 * need a Light component.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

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

	public virtual void setSubjects(object remoteSun, object remoteLight, object remoteHeavy, object remoteRain, object remoteLightning)
	{
		// Parameters arrive in the order sun, light, heavy, rain, lightning; the order of the
		// assignments here has no effect.
		lightClouds = (GameObject)(remoteLight is GameObject ? remoteLight : RuntimeServices.Coerce(remoteLight, typeof(GameObject)));
		heavyClouds = (GameObject)(remoteHeavy is GameObject ? remoteHeavy : RuntimeServices.Coerce(remoteHeavy, typeof(GameObject)));
		sun = (GameObject)(remoteSun is GameObject ? remoteSun : RuntimeServices.Coerce(remoteSun, typeof(GameObject)));
		rain = (GameObject)(remoteRain is GameObject ? remoteRain : RuntimeServices.Coerce(remoteRain, typeof(GameObject)));
		lightning = (GameObject)(remoteLightning is GameObject ? remoteLightning : RuntimeServices.Coerce(remoteLightning, typeof(GameObject)));
	}

	public virtual void weatherChange(object hourlength)
	{
		Hash lightCloudsFade = new Hash();
		lightCloudsFade.Add("alpha", lightCloudsAlpha);
		// hourlength goes into the tween unchanged as its time, in seconds.
		lightCloudsFade.Add("time", hourlength);
		iTween.fadeTo(lightClouds, lightCloudsFade);
		Hash heavyCloudsFade = new Hash();
		heavyCloudsFade.Add("alpha", heavyCloudsAlpha);
		heavyCloudsFade.Add("time", hourlength);
		iTween.fadeTo(heavyClouds, heavyCloudsFade);
		Hash rainFade = new Hash();
		rainFade.Add("alpha", rainAlpha);
		rainFade.Add("time", hourlength);
		iTween.fadeTo(rain, rainFade);
		Hash sunFade = new Hash();
		sunFade.Add("intensity", sunIntensity);
		sunFade.Add("time", hourlength);
		iTween.intensityTo(sun, sunFade);
		Hash lightningFade = new Hash();
		lightningFade.Add("intensity", lightningIntensity);
		lightningFade.Add("time", hourlength);
		iTween.intensityTo(lightning, lightningFade);
	}
}

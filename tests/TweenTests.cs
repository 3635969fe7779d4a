/*
 * Drives the weather and lighting tweens on bare objects, each given a Renderer by Layer so it has
 * a material to colour, and advances simulated time with Engine.Run. The Shift, CloudShift and
 * WeatherType tests pass seconds per game hour. A half-hour tween at 4 lasts 2 s, a
 * one-and-a-quarter-hour tween at 2 lasts 2.5 s, and a one-hour tween at 2 lasts 2 s. Each check
 * falls just before and just after that end.
 */
using System.Linq;
using Boo.Lang;
using UnityEngine;
using Xunit;

public class TweenTests : SceneTest
{
	static GameObject Layer(string name)
	{
		var o = new GameObject(name);
		o.AddComponent<Renderer>();
		return o;
	}

	[Fact]
	public void LightningFlashesToWhiteAndBackThenAgain()
	{
		var bolt = new GameObject("Lightning");
		Light light = bolt.AddComponent<Light>();
		light.color = Color.black;
		Material sphere = Layer("Sphere").renderer.material;
		sphere.color = new Color(1, 1, 1, 0);
		// Two frames bring the first flash: the light turns white and the sphere reaches half
		// alpha. 0.25 s later both are dark again, and a second flash must come within 1200
		// frames, 20 s at 60 frames a second.
		bolt.AddComponent<LightningController>().lightningSphere = Engine.Find("Sphere");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(Color.white, light.color);
		Assert.Equal(0.5f, sphere.color.a);
		Engine.Run(0.25f);
		Assert.Equal(Color.black, light.color);
		Assert.Equal(0f, sphere.color.a);
		int frames = 0;
		while (light.color.r < 1 && frames++ < 20 * 60)
			Engine.Frame();
		Assert.True(light.color.r == 1, "no second flash within 20 s");
	}

	[Fact]
	public void ShiftTweensALightsColourOrAMaterialsAlphaAndColourInHalfAnHour()
	{
		Light sun = new GameObject("Sun").AddComponent<Light>();
		Material sky = Layer("Sky").renderer.material;
		var toLight = new Shift { targetR = 1, targetG = 0.5f, targetB = 0 };
		toLight.setSubject(sun.gameObject);
		var toSky = new Shift { isThisALight = false, targetAlpha = 0.2f, targetR = 0, targetG = 0, targetB = 1 };
		toSky.setSubject(Engine.Find("Sky"));
		toLight.shiftChange(4);
		toSky.shiftChange(4);
		Engine.Run(1);
		Assert.InRange(sun.color.g, 0.51f, 0.99f);
		Assert.InRange(sky.color.a, 0.21f, 0.99f);
		Assert.InRange(sky.color.r, 0.01f, 0.99f);
		Engine.Run(1.05f);
		Assert.Equal(new Color(1, 0.5f, 0), sun.color);
		Assert.Equal(new Color(0, 0, 1, 0.2f), sky.color);
	}

	[Fact]
	public void CloudShiftTweensBothLayersInOneAndAQuarterHours()
	{
		GameObject thin = Layer("Light clouds"), thick = Layer("Heavy clouds");
		var shift = new CloudShift { targetR = 0.5f, targetG = 0.4f, targetB = 0.6f };
		shift.cloudSet(thin, thick);
		shift.shiftChange(2);
		Engine.Run(2.4f);
		Assert.InRange(thick.renderer.material.color.r, 0.51f, 0.99f);
		Engine.Run(0.15f);
		Assert.Equal(new Color(0.5f, 0.4f, 0.6f), thin.renderer.material.color);
		Assert.Equal(new Color(0.5f, 0.4f, 0.6f), thick.renderer.material.color);
	}

	[Fact]
	public void WeatherTweensAlphasAndIntensitiesInOneHour()
	{
		Light sun = new GameObject("Sun").AddComponent<Light>(), bolt = new GameObject("Bolt").AddComponent<Light>();
		GameObject thin = Layer("Light clouds"), thick = Layer("Heavy clouds"), rain = Layer("Rain");
		var weather = new WeatherType { lightCloudsAlpha = 0.8f, heavyCloudsAlpha = 0.6f, rainAlpha = 0.4f, sunIntensity = 0.3f, lightningIntensity = 2 };
		weather.setSubjects(sun.gameObject, thin, thick, rain, bolt.gameObject);
		weather.weatherChange(2);
		Engine.Run(1);
		Assert.InRange(rain.renderer.material.color.a, 0.41f, 0.99f);
		Assert.InRange(sun.intensity, 0.31f, 0.99f);
		Assert.InRange(bolt.intensity, 1.01f, 1.99f);
		Engine.Run(1.05f);
		Assert.Equal(new[] { 0.8f, 0.6f, 0.4f }, new[] { thin, thick, rain }.Select(o => o.renderer.material.color.a));
		Assert.Equal(0.3f, sun.intensity);
		Assert.Equal(2f, bolt.intensity);
	}

	[Fact]
	public void TweensFillDefaultsWaitTheirDelayNotifyAndTheNewestOfAKindWins()
	{
		GameObject box = Layer("Box");
		Material material = box.renderer.material;
		Listener listener = box.AddComponent<Listener>();
		// fadeTo gets no time, so the default applies: the fade is still running at 0.5 s and done
		// by 1.05 s. onStart and onComplete reach the object's Listener in that order.
		iTween.fadeTo(box, new Hash { { "alpha", 0 }, { "onStart", "Began" }, { "onComplete", "Ended" } });
		Engine.Run(0.5f);
		Assert.Equal(new[] { "Began" }, listener.heard);
		Engine.Run(0.55f);
		Assert.Equal(new Color(1, 1, 1, 0), material.color);
		Assert.Equal(new[] { "Began", "Ended" }, listener.heard);
		// Only g is given, yet the colour ends at (0, 1, 0, 0). Red is still 1 at 0.45 s because
		// of the 0.5 s delay.
		iTween.colorTo(box, new Hash { { "g", 1 }, { "delay", 0.5f }, { "time", 0.5f } });
		Engine.Run(0.45f);
		Assert.Equal(1f, material.color.r);
		Engine.Run(0.6f);
		Assert.Equal(new Color(0, 1, 0, 0), material.color);

		Light lamp = new GameObject("Lamp").AddComponent<Light>();
		iTween.intensityTo(lamp.gameObject, new Hash { { "intensity", 5 }, { "time", 2 } });
		Engine.Run(0.5f);
		// The second intensityTo replaces the first 2 s tween, so the lamp ends at 0, not 5.
		iTween.intensityTo(lamp.gameObject, new Hash { { "intensity", 0 }, { "time", 0.5f } });
		Engine.Run(2);
		Assert.Equal(0f, lamp.intensity);

		// An intensity tween and a colour tween, being of different kinds, run together on one
		// lamp with pingPong. At 0.8 s both are on their way back and sit strictly between their
		// ends.
		iTween.intensityTo(lamp.gameObject, new Hash { { "intensity", 1 }, { "time", 0.5f }, { "loopType", "pingPong" } });
		iTween.lightTo(lamp.gameObject, new Hash { { "color", new Color(1, 0, 0) }, { "time", 0.5f }, { "loopType", "pingPong" } });
		Engine.Run(0.8f);
		Assert.InRange(lamp.intensity, 0.01f, 0.99f);
		Assert.InRange(lamp.color.g, 0.01f, 0.99f);
	}
}

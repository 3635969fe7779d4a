/*
 * A minimal tween engine in which each tween is its own iTween component on the target, driven by
 * a coroutine. colorTo and fadeTo decide by whether the target has a Light: light colour and
 * intensity run through the hand-written ColorTweenEnumerator and FadeEnumerator state machines,
 * and material colour and alpha run through materialTween. Every path fills a missing time, delay
 * or transition from the defaults into the caller's Hashtable, waits out the delay, ends older
 * in-progress tweens of the same type, then eases each frame from the value read at that moment.
 * Light tweens restart themselves for loopType loop or pingPong; otherwise the component destroys
 * itself when done.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class iTween : MonoBehaviour
{
	internal sealed partial class ColorTweenGenerator : GenericGenerator<WaitForSeconds>
	{
		internal sealed partial class ColorTweenEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// _state resumes where the last call stopped: 0 on the first call does the setup, 2
			/// resumes after the delay, 3 advances one frame and 1 means finished. Yield and
			/// YieldDefault store the next state before returning true.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					return StartTween();
				case 3:
					// Progress is a fraction from 0 to 1; with time 0.2 at 60 fps each frame adds
					// about 0.083, so the tween takes about 12 frames.
					elapsed += Time.deltaTime * (1 / duration);
					return StepTween();
				}
				// Missing keys are added to the caller's own table, so the defaults stay in it for
				// later loop restarts.
				if (RuntimeServices.EqualityOperator(arguments["time"], null))
				{
					arguments.Add("time", iTween.colorDefaults["time"]);
				}
				if (RuntimeServices.EqualityOperator(arguments["delay"], null))
				{
					arguments.Add("delay", iTween.colorDefaults["delay"]);
				}
				if (RuntimeServices.EqualityOperator(arguments["transition"], null))
				{
					arguments.Add("transition", iTween.colorDefaults["transition"]);
				}
				targetLight = tween.gameObject.light;
				delay = RuntimeServices.UnboxSingle(arguments["delay"]);
				// A positive delay yields a WaitForSeconds and resumes in state 2; a delay of zero
				// or less starts at once.
				if (!(delay <= 0f))
				{
					return Yield(2, new WaitForSeconds(RuntimeServices.UnboxSingle(arguments["delay"])));
				}
				return StartTween();
			}

			private bool StartTween()
			{
				// The tween counts as in progress only from here, so during its delay it neither
				// ends other tweens of its type nor is ended by them.
				tween.checkForConflicts(tween.tweenType);
				tween.inProgress = true;
				tween.tweenStart(arguments);
				// A color argument takes precedence and overwrites r, g and b; without one, each
				// missing channel targets 0.
				if (!RuntimeServices.EqualityOperator(arguments["color"], null))
				{
					startColor = (Color)arguments["color"];
					arguments["r"] = startColor.r;
					arguments["g"] = startColor.g;
					arguments["b"] = startColor.b;
				}
				else
				{
					if (RuntimeServices.EqualityOperator(arguments["r"], null))
					{
						arguments.Add("r", 0);
					}
					if (RuntimeServices.EqualityOperator(arguments["g"], null))
					{
						arguments.Add("g", 0);
					}
					if (RuntimeServices.EqualityOperator(arguments["b"], null))
					{
						arguments.Add("b", 0);
					}
				}
				endColor = new Color(RuntimeServices.UnboxSingle(arguments["r"]), RuntimeServices.UnboxSingle(arguments["g"]), RuntimeServices.UnboxSingle(arguments["b"]));
				object transition = arguments["transition"];
				if (!(transition is string))
				{
					transition = RuntimeServices.Coerce(transition, typeof(string));
				}
				easeName = (string)transition;
				duration = RuntimeServices.UnboxSingle(arguments["time"]);
				unusedTarget = null;
				easeFunction = new EaseFunction(tween.easeInQuad);
				// transition must name a key of TRANSITIONS, and the constructor registers only
				// easeInQuad.
				object ease = tween.TRANSITIONS[easeName];
				if (!(ease is EaseFunction))
				{
					ease = RuntimeServices.Coerce(ease, typeof(EaseFunction));
				}
				easeFunction = (EaseFunction)ease;
				// The starting colour is the light's colour after the delay, not its colour when
				// colorTo was called.
				initialColor = targetLight.color;
				elapsed = 0f;
				return StepTween();
			}

			private bool StepTween()
			{
				if (elapsed < 1f)
				{
					// Each channel is written by reading the whole light colour, changing one
					// component and writing it back, so alpha is never changed.
					red = easeFunction(initialColor.r, endColor.r, elapsed);
					redColor = targetLight.light.color;
					redColor.r = red;
					targetLight.light.color = redColor;
					green = easeFunction(initialColor.g, endColor.g, elapsed);
					greenColor = targetLight.light.color;
					greenColor.g = green;
					targetLight.light.color = greenColor;
					blue = easeFunction(initialColor.b, endColor.b, elapsed);
					blueColor = targetLight.light.color;
					blueColor.b = blue;
					targetLight.light.color = blueColor;
					return YieldDefault(3);
				}
				// The exact target is written at the end because the last eased frame had progress
				// below 1.
				finalRed = endColor.r;
				finalRedColor = targetLight.color;
				finalRedColor.r = finalRed;
				targetLight.color = finalRedColor;
				finalGreen = endColor.g;
				finalGreenColor = targetLight.color;
				finalGreenColor.g = finalGreen;
				targetLight.color = finalGreenColor;
				finalBlue = endColor.b;
				finalBlueColor = targetLight.color;
				finalBlueColor.b = finalBlue;
				targetLight.color = finalBlueColor;
				// tweenComplete clears inProgress and sends any onComplete message before the loop
				// type is checked.
				tween.tweenComplete(arguments);
				loopType = arguments["loopType"];
				// loop snaps back to the initial colour and launches a new tween with the same
				// table, so any delay applies again on every cycle.
				if (RuntimeServices.EqualityOperator(loopType, "loop"))
				{
					loopRed = initialColor.r;
					loopRedColor = targetLight.light.color;
					loopRedColor.r = loopRed;
					targetLight.light.color = loopRedColor;
					loopGreen = initialColor.g;
					loopGreenColor = targetLight.light.color;
					loopGreenColor.g = loopGreen;
					targetLight.light.color = loopGreenColor;
					loopBlue = initialColor.b;
					loopBlueColor = targetLight.light.color;
					loopBlueColor.b = loopBlue;
					targetLight.light.color = loopBlueColor;
					iTween.colorTo(tween.gameObject, arguments);
				}
				else if (RuntimeServices.EqualityOperator(loopType, "pingPong"))
				{
					// A "color" value would override the reversed channels on the restart.
					arguments.Remove("color");
					// The next run starts from the current end colour and heads back to this run's
					// initial colour, so successive runs alternate.
					arguments["r"] = initialColor.r;
					arguments["g"] = initialColor.g;
					arguments["b"] = initialColor.b;
					iTween.colorTo(tween.gameObject, arguments);
				}
				else
				{
					UnityEngine.Object.Destroy(tween);
				}
				// State 1 makes every later MoveNext return false.
				YieldDefault(1);
				return false;
			}
		}
	}


	[Serializable]
	internal sealed class FadeGenerator : GenericGenerator<WaitForSeconds>
	{
		internal Hashtable arguments;

		internal iTween tween;

		public FadeGenerator(Hashtable args, iTween self)
		{
			arguments = args;
			tween = self;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new FadeEnumerator(arguments, tween);
		}

		[Serializable]
		internal sealed class FadeEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal Light targetLight;

			internal float delay;

			internal float targetIntensity;

			internal string easeName;

			internal float duration;

			internal GameObject unusedTarget;

			internal EaseFunction easeFunction;

			internal float startIntensity;

			internal float elapsed;

			internal object loopType;

			internal object loopTypeFinal;

			internal Hashtable arguments;

			internal iTween tween;

			public FadeEnumerator(Hashtable args, iTween self)
			{
				arguments = args;
				tween = self;
			}

			/// <summary>
			/// The state layout matches the colour enumerator, except that states 3 and 4 both
			/// advance one frame; StartFade chooses one, and StepFade uses it only to decide which
			/// field keeps the loop type.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					return StartFade();
				case 3:
				case 4:
					elapsed += Time.deltaTime * (1 / duration);
					return StepFade(_state);
				}
				if (RuntimeServices.EqualityOperator(arguments["time"], null))
				{
					arguments.Add("time", iTween.fadeDefaults["time"]);
				}
				if (RuntimeServices.EqualityOperator(arguments["delay"], null))
				{
					arguments.Add("delay", iTween.fadeDefaults["delay"]);
				}
				if (RuntimeServices.EqualityOperator(arguments["transition"], null))
				{
					arguments.Add("transition", iTween.fadeDefaults["transition"]);
				}
				targetLight = tween.gameObject.light;
				if (RuntimeServices.EqualityOperator(arguments["includeChildren"], null))
				{
					arguments.Add("includeChildren", true);
				}
				delay = RuntimeServices.UnboxSingle(arguments["delay"]);
				if (!(delay <= 0f))
				{
					return Yield(2, new WaitForSeconds(RuntimeServices.UnboxSingle(arguments["delay"])));
				}
				return StartFade();
			}

			private bool StartFade()
			{
				tween.checkForConflicts(tween.tweenType);
				tween.inProgress = true;
				tween.tweenStart(arguments);
				// With no intensity argument the light fades to 0.
				if (RuntimeServices.EqualityOperator(arguments["intensity"], null))
				{
					arguments.Add("intensity", 0);
				}
				targetIntensity = RuntimeServices.UnboxSingle(arguments["intensity"]);
				object transition = arguments["transition"];
				if (!(transition is string))
				{
					transition = RuntimeServices.Coerce(transition, typeof(string));
				}
				easeName = (string)transition;
				duration = RuntimeServices.UnboxSingle(arguments["time"]);
				unusedTarget = null;
				easeFunction = new EaseFunction(tween.easeInQuad);
				object ease = tween.TRANSITIONS[easeName];
				if (!(ease is EaseFunction))
				{
					ease = RuntimeServices.Coerce(ease, typeof(EaseFunction));
				}
				easeFunction = (EaseFunction)ease;
				int fadeState = targetLight.light ? 3 : 4;
				startIntensity = targetLight.light.intensity;
				elapsed = 0f;
				return StepFade(fadeState);
			}

			private bool StepFade(int fadeState)
			{
				if (elapsed < 1f)
				{
					// For example, from 1 to 0 with easeInQuad at progress 0.5 gives 0.75.
					targetLight.light.intensity = easeFunction(startIntensity, targetIntensity, elapsed);
					return YieldDefault(fadeState);
				}
				targetLight.light.intensity = targetIntensity;
				tween.tweenComplete(arguments);
				object currentLoopType = arguments["loopType"];
				if (fadeState == 3)
				{
					loopType = currentLoopType;
				}
				else
				{
					loopTypeFinal = currentLoopType;
				}
				// loop resets to the start intensity and restarts with the same table; pingPong
				// makes the start intensity the new target, so the next run fades back.
				if (RuntimeServices.EqualityOperator(currentLoopType, "loop"))
				{
					targetLight.light.intensity = startIntensity;
					iTween.fadeTo(tween.gameObject, arguments);
				}
				else if (RuntimeServices.EqualityOperator(currentLoopType, "pingPong"))
				{
					arguments["intensity"] = startIntensity;
					iTween.fadeTo(tween.gameObject, arguments);
				}
				else
				{
					UnityEngine.Object.Destroy(tween);
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Wraps the colour arguments and owning tween, as FadeGenerator does.
	/// </summary>
	[Serializable]
	internal sealed partial class ColorTweenGenerator
	{
		internal Hashtable arguments;

		internal iTween tween;

		public ColorTweenGenerator(Hashtable args, iTween self)
		{
			arguments = args;
			tween = self;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ColorTweenEnumerator(arguments, tween);
		}

		[Serializable]
		internal sealed partial class ColorTweenEnumerator
		{
			/// <summary>
			/// The light whose colour is tweened, found on the owning object during the first
			/// MoveNext.
			/// </summary>
			internal Light targetLight;

			internal float delay;

			/// <summary>
			/// Colour from a color argument, when one is given.
			/// </summary>
			internal Color startColor;

			internal Color endColor;

			internal string easeName;

			internal float duration;

			internal GameObject unusedTarget;

			internal EaseFunction easeFunction;

			/// <summary>
			/// The light's colour when easing began; it is the ease origin and the value a loop
			/// resets to.
			/// </summary>
			internal Color initialColor;

			/// <summary>
			/// Progress fraction from 0 to 1.
			/// </summary>
			internal float elapsed;

			/// <summary>
			/// Per-channel values and colour copies used while stepping, finishing and looping.
			/// </summary>
			internal float red;

			internal Color redColor;

			internal float green;

			internal Color greenColor;

			internal float blue;

			internal Color blueColor;

			internal float finalRed;

			internal Color finalRedColor;

			internal float finalGreen;

			internal Color finalGreenColor;

			internal float finalBlue;

			internal Color finalBlueColor;

			internal object loopType;

			internal float loopRed;

			internal Color loopRedColor;

			internal float loopGreen;

			internal Color loopGreenColor;

			internal float loopBlue;

			internal Color loopBlueColor;

			internal Hashtable arguments;

			internal iTween tween;

			public ColorTweenEnumerator(Hashtable args, iTween self)
			{
				arguments = args;
				tween = self;
			}
		}
	}

	/// <summary>
	/// Used for whichever of time, delay and transition a caller leaves out: one second, no delay
	/// and easeInQuad; fadeDefaults holds the same values.
	/// </summary>
	public static Hashtable colorDefaults = new Hashtable { { "time", 1f }, { "delay", 0f }, { "transition", "easeInQuad" } };

	public static Hashtable fadeDefaults = new Hashtable { { "time", 1f }, { "delay", 0f }, { "transition", "easeInQuad" } };

	/// <summary>
	/// Maps a transition name to its ease function; each instance fills it in its constructor.
	/// </summary>
	public Hashtable TRANSITIONS;

	/// <summary>
	/// "color" for colour tweens, "fade" for alpha and intensity; one new tween ends another of its type.
	/// </summary>
	public string tweenType;

	/// <summary>
	/// True from the start of easing until tweenComplete; checkForConflicts ends only tweens with
	/// it set.
	/// </summary>
	public bool inProgress;

	public iTween()
	{
		TRANSITIONS = new Hashtable { { "easeInQuad", new EaseFunction(easeInQuad) } };
	}

	/// <summary>
	/// Quadratic ease-in where value is progress from 0 to 1; e.g. start 0, end 10 and value 0.5
	/// give 2.5.
	/// </summary>
	public virtual float easeInQuad(float start, float end, float value)
	{
		return start + (end - start) * value * value;
	}

	/// <summary>
	/// Each tween is its own iTween component on the target, running as a coroutine.
	/// </summary>
	private static iTween launch(GameObject target, string type)
	{
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.tweenType = type;
		return tween;
	}

	public static void lightTo(GameObject target, Hashtable args)
	{
		iTween tween = launch(target, "color");
		// The coroutine runs on the new component, so destroying that component stops the tween.
		tween.StartCoroutine(new ColorTweenGenerator(args, tween).GetEnumerator());
	}

	public static void intensityTo(GameObject target, Hashtable args)
	{
		iTween tween = launch(target, "fade");
		tween.StartCoroutine(new FadeGenerator(args, tween).GetEnumerator());
	}

	/// <summary>
	/// A light's colour, else the renderer's material colour (alpha left as it is).
	/// </summary>
	public static void colorTo(GameObject target, Hashtable args)
	{
		// The light property converts to false when the object has no Light component.
		if (target.light)
		{
			lightTo(target, args);
			return;
		}
		iTween tween = launch(target, "color");
		tween.StartCoroutine(tween.materialTween(args, colorDefaults, false));
	}

	/// <summary>
	/// A light's intensity, else the renderer's material alpha (colour left as it is).
	/// </summary>
	public static void fadeTo(GameObject target, Hashtable args)
	{
		if (target.light)
		{
			intensityTo(target, args);
			return;
		}
		iTween tween = launch(target, "fade");
		tween.StartCoroutine(tween.materialTween(args, fadeDefaults, true));
	}

	/// <summary>
	/// Each frame re-reads the material's colour and writes only its own channels, so a colour
	/// tween and an alpha tween of one material run together.
	/// </summary>
	private IEnumerator materialTween(Hashtable args, Hashtable defaults, bool alphaOnly)
	{
		// Only keys the caller left out get defaults, and they are written into the caller's
		// table.
		foreach (string key in new string[] { "time", "delay", "transition" })
		{
			if (RuntimeServices.EqualityOperator(args[key], null))
			{
				args.Add(key, defaults[key]);
			}
		}
		// The wait comes before the conflict check, so an older tween of this type keeps running
		// during the delay.
		float delay = RuntimeServices.UnboxSingle(args["delay"]);
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		checkForConflicts(tweenType);
		inProgress = true;
		tweenStart(args);
		// renderer.material gives this renderer its own material instance.
		Material material = renderer.material;
		Color from = material.color;
		// A color argument supplies all four targets; otherwise r, g, b and alpha each default to
		// 0, so a fade with no alpha goes fully transparent.
		Color to = args["color"] != null ? (Color)args["color"] : new Color(RuntimeServices.UnboxSingle(args["r"] ?? 0), RuntimeServices.UnboxSingle(args["g"] ?? 0), RuntimeServices.UnboxSingle(args["b"] ?? 0), RuntimeServices.UnboxSingle(args["alpha"] ?? 0));
		float duration = RuntimeServices.UnboxSingle(args["time"]);
		EaseFunction ease = (EaseFunction)TRANSITIONS[(string)args["transition"]];
		// elapsed grows by deltaTime/duration each frame; e.g. time 2 at 50 fps adds 0.01,
		// reaching 1 after 100 frames.
		for (float elapsed = 0f; ; elapsed += Time.deltaTime * (1 / duration))
		{
			// At the end each channel is set exactly to its target.
			float k = Math.Min(elapsed, 1f);
			Color now = material.color;
			if (alphaOnly)
			{
				now.a = k < 1f ? ease(from.a, to.a, k) : to.a;
			}
			else
			{
				now.r = k < 1f ? ease(from.r, to.r, k) : to.r;
				now.g = k < 1f ? ease(from.g, to.g, k) : to.g;
				now.b = k < 1f ? ease(from.b, to.b, k) : to.b;
			}
			material.color = now;
			// The final write happens on the frame progress reaches 1, and the loop leaves without
			// yielding again.
			if (k >= 1f)
			{
				break;
			}
			yield return null;
		}
		// There is no loop handling here: the tween completes and removes its own component.
		tweenComplete(args);
		Destroy(this);
	}

	/// <summary>
	/// Ends another tween of this type on the object that is still in progress, so the newer one wins.
	/// </summary>
	public virtual void checkForConflicts(string type)
	{
		// GetComponents includes this component as well, hence the other != this test.
		foreach (iTween other in gameObject.GetComponents(typeof(iTween)))
		{
			if (other != this && other.tweenType == type && other.inProgress)
			{
				Destroy(other);
			}
		}
	}

	public virtual void tweenStart(Hashtable args)
	{
		// onStart holds a method name, sent to every component on the object.
		if (args["onStart"] != null)
		{
			gameObject.SendMessage((string)args["onStart"]);
		}
	}

	public virtual void tweenComplete(Hashtable args)
	{
		// inProgress is cleared before onComplete fires, so a tween started from that message does
		// not end this one.
		inProgress = false;
		if (args["onComplete"] != null)
		{
			gameObject.SendMessage((string)args["onComplete"]);
		}
	}
}

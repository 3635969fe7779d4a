using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
		Engine.Out = line => { };
	}

	protected static void Press(params string[] names)
	{
		Input.pressed.UnionWith(names);
		Engine.Frame();
	}

	protected static void Click(float x, float y)
	{
		Input.click = new Vector2(x, y);
		Engine.Frame();
	}

	protected static void Near(Vector3 expected, Vector3 actual) =>
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{actual} is not {expected}");
}

// The example's scene, the sentry's shots heard.
public abstract class DemoSceneTest : SceneTest
{
	protected readonly GameObject player, camera;
	protected readonly ScoreManager score;

	protected DemoSceneTest()
	{
		DemoScene.Build();
		player = Engine.Find("Player");
		camera = Engine.Find("Camera");
		score = player.GetComponent<ScoreManager>();
		Engine.Find("Sentry").AddComponent<Listener>();
	}
}

// Hears the messages that the scripts send to other parts of the game.
public class Listener : MonoBehaviour
{
	public List<string> heard = new List<string>();

	void HeadShot() => heard.Add("HeadShot");
	void Fire() => heard.Add("Fire");
	void im_pnv() => heard.Add("im_pnv");
	void im_nopnv() => heard.Add("im_nopnv");
	void Began() => heard.Add("Began");
	void Ended() => heard.Add("Ended");
}

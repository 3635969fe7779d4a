/*
 * Checks the refusals and limits behind the jobs on the same demo scene. These are shop purchases
 * that must be turned down, the slow-motion charge threshold and timeout, flashlight states before
 * pickup and at low charge, sentry range and line of sight, and how the rank threshold grows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on, through the example's scene.
public class RuleTests : DemoSceneTest
{
	[Fact]
	public void ShopRefusesAtFullHealthShortOfMoneyAndAtTheTopLevel()
	{
		PlayerDamageNew health = player.GetComponent<PlayerDamageNew>();
		score.Money = 1000;
		Press("Shop");
		// At full health both heal buttons are refused. At the top levels, 10 for jump and sprint
		// and 5 for slow motion, the upgrades are refused and prices stay unchanged. With 10 $ all
		// five buttons fail, giving ten cannot-buy sounds in all.
		Click(335, 320);
		Click(335, 403);
		Assert.Equal((100f, 1000), (health.hitPoints, score.Money));
		score.JumpLevel = 10;
		score.SlowLevel = 5;
		score.SprintLevel = 10;
		Click(550, 487);
		Click(550, 320);
		Click(550, 403);
		Assert.Equal((1f, 1000, 30, 100, 60), (player.GetComponent<RigidController>().jumpHeight, score.Money, score.ADD_JUMP_coast, score.ADD_SLOWMO_coast, score.ADD_SPRINT_coast));
		score.Money = 10;
		health.hitPoints = 50;
		score.JumpLevel = score.SlowLevel = score.SprintLevel = 0;
		foreach (var (x, y) in new[] { (335, 320), (335, 403), (550, 487), (550, 320), (550, 403) })
			Click(x, y);
		Assert.Equal((50f, 10, 0, 0), (health.hitPoints, score.Money, score.JumpLevel + score.SprintLevel, score.SlowLevel));
		Assert.False(player.GetComponent<Slowmo>().ADD_SLOW_aw);
		Assert.Equal(10, Engine.Lines.Count(l => l == "sound cannot buy"));
		Assert.DoesNotContain("sound buy", Engine.Lines);
	}

	[Fact]
	public void SlowMotionNeedsThePurchaseAndAThirdOfChargeAndEndsWhenItRunsOut()
	{
		Slowmo slowmo = player.GetComponent<Slowmo>();
		Engine.Frame();
		// Before the purchase the button does nothing. Once bought, 0.85 charge is refused and
		// 0.95 accepted, so the starting threshold lies between them.
		Press("Slowmo");
		Assert.Equal(1f, Time.timeScale);
		slowmo.ADD_SLOW_aw = true;
		slowmo.currentCharge = 0.85f;
		Press("Slowmo");
		Assert.Equal(1f, Time.timeScale);
		slowmo.currentCharge = 0.95f;
		Press("Slowmo");
		Assert.Equal(0.35f, Time.timeScale);
		// The 0.95 charge lasts past 2.6 s but not past 2.8 s of run time. Then time scale, fixed
		// step and blur are all restored, and the charge grows by 1 over the next 3 s.
		Engine.Run(2.6f);
		Assert.Equal(0.35f, Time.timeScale);
		Engine.Run(0.2f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Assert.False(player.GetComponent<MotionBlur>().enabled);
		float empty = slowmo.currentCharge;
		Engine.Run(3);
		Assert.Equal(empty + 1, slowmo.currentCharge, 2);
	}

	[Fact]
	public void FlashlightIgnoresButtonsBeforePickupFlickersLowDrainsOffAndRecharges()
	{
		Light lamp = Engine.Find("Lamp").light;
		// The pickup is moved away so nothing grants the flashlight, and both buttons are ignored
		// until Igotflash does.
		Engine.Find("FlashlightPickup").transform.position = new Vector3(0, 0, 50);
		Press("Flash");
		Press("Drop_Flash");
		Assert.False(lamp.enabled);
		Assert.Null(Engine.Find("FlashlightPrefab(Clone)"));
		camera.SendMessage("Igotflash");
		Press("Flash");
		// After 16 s the lamp flickers below 1.5, and by 20.1 s it runs out and turns off with its
		// off sound. 20 s switched off bring the red channel back to about 0.5.
		Engine.Run(16);
		Assert.True(lamp.enabled);
		Assert.NotEqual(1.5f, lamp.intensity);
		Engine.Run(4.1f);
		Assert.False(lamp.enabled);
		Assert.Equal("sound flashlight off", Engine.Lines.Last());
		Engine.Run(20);
		Assert.InRange(lamp.color.r, 0.49f, 0.51f);
	}

	[Fact]
	public void SentryDoesNothingOutOfRangeOrBehindAnotherCollider()
	{
		Transform sentry = Engine.Find("Sentry").transform;
		// At (30, 0, 30) the sentry is out of range, and at (10, 0, 10) the wall collider blocks
		// it. In both cases it neither turns nor fires.
		sentry.position = new Vector3(30, 0, 30);
		Engine.Run(1);
		Assert.Equal(Quaternion.identity, sentry.rotation);
		sentry.position = new Vector3(10, 0, 10);
		var wall = new GameObject("Wall");
		wall.transform.position = new Vector3(5, 0, 5);
		wall.AddComponent<Collider>().radius = 1;
		Engine.Run(1);
		Assert.Equal(Quaternion.identity, sentry.rotation);
		Assert.Empty(sentry.gameObject.GetComponent<Listener>().heard);
	}

	[Fact]
	public void RankThresholdGrowsByTheScoreOneRankACall()
	{
		Engine.Frame();
		// Each new threshold is the old one plus the score at the time: 110 + 120 = 230, then 230
		// + 1120 = 1350, and the 1000 points still raise the rank by only one.
		player.SendMessage("addScore", 60);
		player.SendMessage("addScore", 60);
		Assert.Equal((2, 230), (score.rank, score.pointsToNextRank));
		player.SendMessage("addScore", 1000);
		Assert.Equal((3, 1350), (score.rank, score.pointsToNextRank));
	}
}

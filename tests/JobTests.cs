/*
 * Each test builds the demo scene through DemoSceneTest, then drives the scripts by sending
 * messages, pressing named buttons, clicking screen points or running frames. It then checks
 * component fields, Engine.Lines and on-screen text. Press and Click each run exactly one frame,
 * and Engine.Run advances simulated seconds, so every timing asserted below counts from those
 * frames. A Listener added to an object records the messages that the scripts send to it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job that the scripts offer, through the example's scene.
public class JobTests : DemoSceneTest
{
	[Fact]
	public void HeadSendsHeadShotOnceWhenItsHitPointsRunOut()
	{
		GameObject head = Engine.Find("Head");
		Listener enemy = Engine.Find("Enemy").AddComponent<Listener>();
		// 60 damage leaves 40, so the head starts at 100. The second hit takes it to -20 and sends
		// HeadShot. The third leaves -20 and sends nothing, so the message goes out only on the
		// hit that crosses zero.
		head.SendMessage("ApplyDamage", 60);
		Assert.Equal(40f, head.GetComponent<AIdamageHEAD>().hitPoints);
		Assert.Empty(enemy.heard);
		head.SendMessage("ApplyDamage", 60);
		head.SendMessage("ApplyDamage", 60);
		Assert.Equal(new[] { "HeadShot" }, enemy.heard);
		Assert.Equal(-20f, head.GetComponent<AIdamageHEAD>().hitPoints);
	}

	[Fact]
	public void HeadshotSoundPlaysBothClipsAtOnce()
	{
		Engine.Frame();
		// The voice clip's line must come right after the first clip's line in Engine.Lines, so
		// both clips start in the same frame.
		int first = Engine.Lines.IndexOf("sound headshot");
		Assert.Equal("sound headshot voice", Engine.Lines[first + 1]);
	}

	[Fact]
	public void DeadBodyFadesOutInThreeSecondsThenStops()
	{
		Material body = Engine.Find("DeadBody").renderer.material;
		// The alpha is about 0.5 halfway through the 3 s fade and at or below zero by 3.05 s. It
		// stays unchanged a second later, so the fade stops instead of running on.
		Engine.Run(1.5f);
		Assert.InRange(body.color.a, 0.49f, 0.51f);
		Engine.Run(1.55f);
		float end = body.color.a;
		Assert.True(end <= 0);
		Engine.Run(1);
		Assert.Equal(end, body.color.a);
	}

	[Fact]
	public void BulletTurnsAboutYOnly()
	{
		// After one frame the bullet's rotation is a pure yaw: a quaternion with zero x and z
		// parts turns only about the y axis.
		Engine.Frame();
		Quaternion turn = Engine.Find("Bullet").transform.rotation;
		Assert.Equal(0f, turn.x);
		Assert.Equal(0f, turn.z);
		Assert.NotEqual(0f, turn.y);
	}

	[Fact]
	public void FlashlightSwitchesDrainsAndDrops()
	{
		Light lamp = Engine.Find("Lamp").light;
		// The frame before the press lets the script start. Pressing Flash then turns the lamp on
		// at intensity 1.5 and logs the on sound.
		Engine.Frame();
		Press("Flash");
		Assert.True(lamp.enabled);
		Assert.Equal(1.5f, lamp.intensity);
		Assert.Equal("sound flashlight on", Engine.Lines.Last());
		// Two seconds of use bring the red channel to about 0.9, so the lamp's colour drains while
		// it is on.
		Engine.Run(2);
		Assert.InRange(lamp.color.r, 0.89f, 0.91f);
		Press("Flash");
		Assert.False(lamp.enabled);
		Assert.Equal("sound flashlight off", Engine.Lines.Last());
		// Dropping clears abble and spawns a prefab thrown at 8 units per second along z. During
		// its single frame it moves 8/60 from the starting z of 0.5, which is why the expected
		// position carries that term.
		Press("Drop_Flash");
		Assert.Contains("sound flashlight drop", Engine.Lines);
		Assert.False(camera.GetComponent<FlashLight>().abble);
		Rigidbody thrown = Engine.Find("FlashlightPrefab(Clone)").GetComponent<Rigidbody>();
		Near(new Vector3(0, 0, 8), thrown.velocity);
		Near(new Vector3(0, 1.2f, 0.5f + 8 / 60f), thrown.transform.position);
	}

	[Fact]
	public void FlashlightPickupTakesOnlyTheFlashlight()
	{
		// The rock has a trigger collider but is no flashlight pickup, so it survives the frame
		// while the pickup is destroyed and its bool cast turns false.
		GameObject item = Engine.Find("FlashlightPickup"), rock = new GameObject("Rock");
		rock.AddComponent<Collider>().isTrigger = true;
		Engine.Frame();
		Assert.Contains("sound flashlight pickup", Engine.Lines);
		Assert.True(camera.GetComponent<FlashLight>().abble);
		Assert.False((bool)item);
		Assert.True((bool)rock);
	}

	[Fact]
	public void NightVisionSwitchesItsEffectsAndDrops()
	{
		// The Listener on the player catches im_pnv and im_nopnv, the messages that night vision
		// sends when it switches.
		Listener up = player.AddComponent<Listener>();
		Vignetting vignette = camera.GetComponent<Vignetting>();
		Night_vision vision = camera.GetComponent<Night_vision>();
		Engine.Frame();
		// startintensity is read from the vignette during the first frame, and it is the value the
		// vignette returns to when the device turns off.
		Assert.Equal(4, vision.startintensity);
		Assert.False(camera.light.enabled);
		Press("NightVision");
		Assert.True(camera.light.enabled && camera.GetComponent<NoiseEffect>().enabled && camera.GetComponent<GrayscaleEffect>().enabled);
		Assert.True(camera.GetComponent<Fisheye>().enabled && vignette.enabled);
		Assert.Equal(5f, vignette.intensity);
		Assert.Equal("im_pnv", up.heard.Last());
		// After im_aiming, turning night vision off disables the light and fisheye but leaves the
		// vignette enabled at its starting intensity of 4.
		camera.SendMessage("im_aiming");
		Press("NightVision");
		Assert.False(camera.light.enabled || camera.GetComponent<Fisheye>().enabled);
		Assert.True(vignette.enabled);
		Assert.Equal(4f, vignette.intensity);
		Assert.Equal("im_nopnv", up.heard.Last());
		// Exit puts the vignette back to the stored start intensity even after it was set to 7.
		vignette.intensity = 7;
		camera.SendMessage("Exit");
		Assert.Equal(4f, vignette.intensity);
		Press("DropNightvision");
		Assert.False(vision.abble);
		Near(new Vector3(0, 0, 8), Engine.Find("NightVisionPrefab(Clone)").GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void NightVisionPickupTakesTheDevice()
	{
		GameObject item = Engine.Find("NightVisionPickup");
		Engine.Frame();
		Assert.Contains("sound night vision pickup", Engine.Lines);
		Assert.True(camera.GetComponent<Night_vision>().abble);
		Assert.False((bool)item);
	}

	[Fact]
	public void SlowMotionStartsAndEndsOnceBought()
	{
		Engine.Frame();
		// Slow motion works only once bought, so the flag is set directly. A time scale of 0.35
		// gives a fixed step of 0.02 × 0.35 = 0.007.
		player.GetComponent<Slowmo>().ADD_SLOW_aw = true;
		Press("Slowmo");
		Assert.Equal(0.35f, Time.timeScale);
		Assert.Equal(0.007f, Time.fixedDeltaTime, 5);
		Assert.True(player.GetComponent<MotionBlur>().enabled);
		Assert.Equal("sound slowmo on", Engine.Lines.Last());
		Press("Slowmo");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(player.GetComponent<MotionBlur>().enabled);
	}

	[Fact]
	public void ScoreRanksUpAndCountersAdd()
	{
		Engine.Frame();
		// After 30 points the rank is still 0. The next 30 reach 60, which raises the rank, and
		// the threshold becomes the old one plus the current score: 50 + 60 = 110.
		player.SendMessage("addScore", 30);
		Assert.Equal(0, score.rank);
		// Health and charge are lowered first so the rank-up refills can be seen. Hit points rise
		// to the new maximum of about 103, and slow-motion charge goes back to 3.
		player.GetComponent<PlayerDamageNew>().hitPoints = 10;
		player.GetComponent<Slowmo>().currentCharge = 0;
		player.SendMessage("addScore", 30);
		Assert.Equal(1, score.rank);
		Assert.Equal(110, score.pointsToNextRank);
		Assert.Equal("sound rank up", Engine.Lines.Last());
		PlayerDamageNew health = player.GetComponent<PlayerDamageNew>();
		Assert.InRange(health.maxHitPoints, 102, 104);
		Assert.Equal(health.maxHitPoints, health.hitPoints);
		Assert.Equal(3f, player.GetComponent<Slowmo>().currentCharge);
		// The rank-up sound plays through a temporary One shot audio object, which is gone after
		// 0.55 s.
		Assert.NotNull(Engine.Find("One shot audio"));
		Engine.Run(0.55f);
		Assert.Null(Engine.Find("One shot audio"));
		// addMoney, kill and headshot2 each add their argument to their own counter.
		player.SendMessage("addMoney", 15);
		player.SendMessage("kill", 2);
		player.SendMessage("headshot2", 1);
		Assert.Equal((15, 2, 1), (score.Money, score.killed, score.headshots));
	}

	[Fact]
	public void StatisticsWindowShowsWhileTabIsHeld()
	{
		// Press adds tab for a single frame, so the window is drawn during that frame and is gone
		// after the following plain frame. The Slowmo line appears only once slow motion is
		// bought.
		Press("tab");
		Assert.Contains("Player Statistic", Engine.ScreenText);
		Assert.Contains("Health: 100/100", Engine.ScreenText);
		Assert.DoesNotContain(Engine.ScreenText, t => t.StartsWith("Slowmo"));
		player.GetComponent<Slowmo>().ADD_SLOW_aw = true;
		Press("tab");
		Assert.Contains("Slowmo: 3/3", Engine.ScreenText);
		Engine.Frame();
		Assert.DoesNotContain("Player Statistic", Engine.ScreenText);
	}

	[Fact]
	public void HitCrosshairShowsAfterATenthAndFades()
	{
		Engine.Frame();
		// The hit marker waits a tenth of a second: at 0.05 s its timer is still 0. By 0.11 s the
		// hit sound has played at half volume and the timer, starting from 1, has begun counting
		// down, reaching zero or below a second later.
		player.SendMessage("DrawCrosshair");
		Engine.Run(0.05f);
		Assert.Equal(0f, score.time);
		Engine.Run(0.06f);
		Assert.Contains("sound hit volume 0.5", Engine.Lines);
		Assert.InRange(score.time, 0.9f, 1f);
		Engine.Run(1);
		Assert.True(score.time <= 0);
	}

	[Fact]
	public void ShopOpensPausedAndCloses()
	{
		// Opening the shop pauses time, frees the cursor and shows the starting prices. Pressing
		// Shop again restores time scale 1 and locks the cursor.
		Press("Shop");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Screen.lockCursor);
		Assert.True(Screen.showCursor);
		Assert.Contains("Shop", Engine.ScreenText);
		Assert.Contains("Money:    0 $", Engine.ScreenText);
		Assert.Contains(" Small HP recover: 20 $", Engine.ScreenText);
		Assert.Contains(" Slow motion lv 0/5: 100 $", Engine.ScreenText);
		Press("Shop");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Screen.lockCursor);
		Assert.DoesNotContain("Shop", Engine.ScreenText);
	}

	[Fact]
	public void ShopSellsHealsAndUpgrades()
	{
		// The click points are the shop's buttons. (335, 320) adds 20 hit points for 20 $, and
		// (335, 403) takes health from 70 to 100 for 50 $. (550, 487) raises jump height from 1 to
		// 1.3 for 30 $, (550, 320) buys slow motion for 100 $, and (550, 403) raises the three
		// move speeds for 60 $.
		PlayerDamageNew health = player.GetComponent<PlayerDamageNew>();
		RigidController move = player.GetComponent<RigidController>();
		Slowmo slowmo = player.GetComponent<Slowmo>();
		health.hitPoints = 50;
		score.Money = 1000;
		Press("Shop");
		Click(335, 320);
		Assert.Equal((70f, 980), (health.hitPoints, score.Money));
		Click(335, 403);
		Assert.Equal((100f, 930), (health.hitPoints, score.Money));
		Click(550, 487);
		Assert.Equal(900, score.Money);
		Assert.Equal(1.3f, move.jumpHeight, 4);
		Assert.Equal(-9.91f, move.gravity, 4);
		// Each purchase raises that item's next price: here to 51–58 for jump, 201–209 for slow
		// motion and 111–119 for sprint.
		Assert.InRange(score.ADD_JUMP_coast, 51, 58);
		Click(550, 320);
		// Buying slow motion also raises max charge from 3 to 4 and fills it to the new maximum.
		Assert.True(slowmo.ADD_SLOW_aw);
		Assert.Equal((4f, 4f, 800), (slowmo.maxCharge, slowmo.currentCharge, score.Money));
		Assert.InRange(score.ADD_SLOWMO_coast, 201, 209);
		Click(550, 403);
		Assert.Equal(740, score.Money);
		Assert.Equal(new[] { 6.6f, 3.15f, 1.65f }, new[] { move.runSpeed, move.walkSpeed, move.crouchSpeed }.Select(v => (float)System.Math.Round(v, 4)));
		Assert.InRange(score.ADD_SPRINT_coast, 111, 119);
		Assert.Equal(5, Engine.Lines.Count(l => l == "sound buy"));
		Assert.DoesNotContain("sound cannot buy", Engine.Lines);
	}

	[Fact]
	public void SentryTurnsToThePlayerAndFires()
	{
		// The first frame alone fires nothing. Within two seconds the sentry faces the player to
		// under 10 degrees and sends Fire to itself, which the Listener from DemoSceneTest
		// records.
		Transform sentry = Engine.Find("Sentry").transform;
		Listener gun = sentry.gameObject.GetComponent<Listener>();
		Engine.Frame();
		Assert.Empty(gun.heard);
		Engine.Run(2);
		Assert.True(Vector3.Angle(sentry.TransformDirection(Vector3.forward), player.transform.position - sentry.position) < 10);
		Assert.Contains("Fire", gun.heard);
	}

	[Fact]
	public void HotParticlesBurstIntoExplosions()
	{
		// After one frame only particles with energy 4 and 8 remain, and explosion prefabs appear
		// at heights 1 and 3.
		Engine.Frame();
		ParticleEmitter sparks = Engine.Find("Sparks").GetComponent<ParticleEmitter>();
		Assert.Equal(new[] { 4f, 8f }, sparks.particles.Select(p => p.energy));
		Assert.Equal(new[] { 1f, 3f }, Engine.Objects.Where(o => o.name == "ExplosionPrefab(Clone)").Select(o => o.transform.position.y));
	}

	[Fact]
	public void RotaterTurnsByItselfOrByTheAxes()
	{
		Transform spin = Engine.Find("Rotater").transform, turn = Engine.Find("ManualRotater").transform;
		// The automatic rotater turns 90 degrees a second about y, so after 1 s its forward points
		// right and its position is (-5, 1, 5).
		Engine.Run(1);
		Near(Vector3.right, spin.rotation * Vector3.forward);
		Near(new Vector3(-5, 1, 5), spin.position);
		Assert.Equal(Quaternion.identity, turn.rotation);
		// The manual rotater stays still without input. 60 frames at full Horizontal yaw it 90
		// degrees, 1.5 degrees a frame, and 60 frames at full Vertical tilt its up axis onto
		// forward.
		for (int i = 0; i < 60; i++)
		{
			Input.axes["Horizontal"] = 1;
			Engine.Frame();
		}
		Near(Vector3.right, turn.rotation * Vector3.forward);
		for (int i = 0; i < 60; i++)
		{
			Input.axes["Vertical"] = 1;
			Engine.Frame();
		}
		Near(Vector3.forward, turn.rotation * Vector3.up);
	}

	[Fact]
	public void MoveAnimationTakesHorizontalSpeedAndHeading()
	{
		// Init drops the vertical part of the velocity. Speed is the length of (3, 0, 4), which is
		// 5, and angle is atan2(3, 4) ≈ 36.87 degrees, measured from z toward x.
		var move = new MoveAnimation { velocity = new Vector3(3, 5, 4) };
		move.Init();
		Assert.Equal(0f, move.velocity.y);
		Assert.Equal(5f, move.speed, 4);
		Assert.Equal(36.87f, move.angle, 2);
	}

	[Fact]
	public void FullscreenAsksForTheResolution()
	{
		Engine.Frame();
		Assert.Contains("resolution 1980x1080 fullscreen", Engine.Lines);
		Assert.Equal((1980, 1080), (Screen.width, Screen.height));
	}

	[Fact]
	public void LinkBoxOpensItsAddressOnAClickInside()
	{
		// A click outside the box draws its text but opens nothing; a click at (100, 100), inside
		// the box, opens its address.
		Click(300, 300);
		Assert.Contains("More guns at", Engine.ScreenText);
		Assert.Contains("DorvaRix", Engine.ScreenText);
		Assert.DoesNotContain(Engine.Lines, l => l.StartsWith("open"));
		Click(100, 100);
		Assert.Equal("open http://www.dorvarix.example/en", Engine.Lines.Last());
	}
}

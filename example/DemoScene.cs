/*
 * Builds the whole level once, before any frame runs. Make creates each object, which the engine
 * registers as soon as it is constructed. The code then adds components and fills their fields
 * where the editor's inspector would. The player carries health, movement, score and both pickup
 * scripts, and its child camera carries the flashlight, night vision and image effects. The two
 * pickups are trigger spheres set close enough to touch the player. Objects at y = -100 are handed
 * to behaviours as prefabs. Nothing added here starts until Engine.Frame calls Main and Start on
 * each new behaviour.
 */
using UnityEngine;

/// <summary>
/// The one scene, set up in code as the game's scene would be in the editor: inspector values on
/// the objects, and blank placeholders for the art (textures with a size, clips with a name and a
/// length, a skin with one custom style). Prefabs lie out of the way below the level.
/// </summary>
public static class DemoScene
{
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		// Object's implicit bool treats a null or destroyed parent as none. Positions stay in
		// world space, since the stub's parent link neither offsets nor carries the child.
		o.transform.parent = parent ? parent.transform : null;
		return o;
	}

	/// <summary>
	/// Every clip is 0.5 s long.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip(name, 0.5f);

	static Texture2D Art(string name) => new Texture2D(64, 64) { name = name };

	/// <summary>
	/// The engine reports an overlap only when one of the pair is a trigger and the centres lie
	/// within the sum of the radii. The player (0.5) and a pickup (0.3) therefore touch up to 0.8
	/// apart, so both pickups, 0.5 from the origin, raise OnTriggerEnter on the first frame.
	/// </summary>
	static Collider Body(GameObject o, float radius, bool trigger)
	{
		Collider c = o.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	public static void Build()
	{
		GameObject player = Make("Player", 0, 0, 0);
		// FindWithTag gives the first object in creation order with this tag, and the player is
		// the only one with it.
		player.tag = "Player";
		Body(player, 0.5f, false);
		player.AddComponent<AudioSource>();
		PlayerDamageNew health = player.AddComponent<PlayerDamageNew>();
		// The chained assignment sets both to 100, so play starts at full health.
		health.hitPoints = health.maxHitPoints = 100;
		RigidController move = player.AddComponent<RigidController>();
		move.jumpHeight = 1;
		move.gravity = -9.81f;
		move.runSpeed = 6;
		move.walkSpeed = 3;
		move.crouchSpeed = 1.5f;
		Slowmo slowmo = player.AddComponent<Slowmo>();
		slowmo.slowmoON = Clip("slowmo on");
		slowmo.slowmoOFF = Clip("slowmo off");
		player.AddComponent<MotionBlur>().enabled = false;
		ScoreManager score = player.AddComponent<ScoreManager>();
		// Both references are the player itself.
		score.PlayerObject = score.PlayerObjectSlow = player;
		score.hitCrosshairTexture = Art("hit crosshair");
		score.hitSound = Clip("hit");
		score.rankSound = Clip("rank up");
		score.BuyUpgrade = Clip("buy");
		score.errorbuy = Clip("cannot buy");
		// The skin holds one custom style, at index 0.
		score.mySkin = new GUISkin { customStyles = new[] { new GUIStyle() } };
		// One texture object is shared by all four bar fields.
		score.healthTexture = score.healthBorder = score.SlowTexture = score.SlowBorder = Art("bar");
		score.ADD_health = Art("small heal");
		score.ADD_MAXhealth = Art("full heal");
		score.ADD_JUMP = Art("jump");
		score.ADD_SPRINT = Art("sprint");
		score.ADD_SLOWMO = Art("slow motion");
		score.ammo_Wwind = Art("shop frame");
		// Each amount pairs by name with one of the upgrade textures above.
		score.ADD_health_coast = 20;
		score.ADD_MAXhealth_coast = 50;
		score.ADD_JUMP_coast = 30;
		score.ADD_SPRINT_coast = 60;
		score.ADD_SLOWMO_coast = 100;
		player.AddComponent<Fullscreen>();

		// This is a world position: with the player at the origin, 1.6 is the eye height, and
		// moving the player later does not carry the camera along.
		GameObject camera = Make("Camera", 0, 1.6f, 0, player);
		camera.AddComponent<AudioSource>();
		GameObject lamp = Make("Lamp", 0, 1.6f, 0, camera);
		Light beam = lamp.AddComponent<Light>();
		beam.intensity = 1.5f;
		// The beam starts off, and FlashLight reaches it through linkedLight.
		beam.enabled = false;
		// One drop point serves both FlashLight and Night_vision.
		GameObject dropPoint = Make("DropPoint", 0, 1.2f, 0.5f, camera);
		FlashLight flash = camera.AddComponent<FlashLight>();
		flash.linkedLight = beam;
		flash.dropPosition = dropPoint;
		// The prefab's Rigidbody is handed over, not the object. It sits 100 below the level with
		// zero velocity, so the engine's per-frame move leaves it in place.
		flash.flashModel = Make("FlashlightPrefab", 0, -100, 0).AddComponent<Rigidbody>();
		flash.dropSound = Clip("flashlight drop");
		flash.switchon = Clip("flashlight on");
		flash.switchoff = Clip("flashlight off");
		Night_vision vision = camera.AddComponent<Night_vision>();
		vision.dropPosition = dropPoint;
		vision.pnvDrop = Make("NightVisionPrefab", 0, -100, 0).AddComponent<Rigidbody>();
		vision.dropSound = Clip("night vision drop");
		vision.SwitchOn = Clip("night vision on");
		vision.SwitchOff = Clip("night vision off");
		// This green light belongs to the camera itself and is separate from the lamp's beam.
		camera.AddComponent<Light>().color = new Color(0.2f, 1, 0.2f);
		camera.AddComponent<ContrastStretchEffect>();
		camera.AddComponent<NoiseEffect>();
		camera.AddComponent<GrayscaleEffect>();
		camera.AddComponent<Vignetting>().intensity = 3.5f;
		camera.AddComponent<Fisheye>();

		// Both pickup scripts sit on the player, whose collider meets the pickups, so trigger
		// messages reach them. They point at the camera, which holds the devices.
		Flashlight_Pickuper flashPickup = player.AddComponent<Flashlight_Pickuper>();
		flashPickup.flashgo = camera;
		flashPickup.PickupSound = Clip("flashlight pickup");
		PNV_pickuper visionPickup = player.AddComponent<PNV_pickuper>();
		visionPickup.pnvgo = camera;
		visionPickup.PickupSound = Clip("night vision pickup");
		// The same variable then holds the night vision pickup.
		GameObject item = Make("FlashlightPickup", 0, 0, 0.5f);
		item.tag = "Flashlight";
		Body(item, 0.3f, true);
		item = Make("NightVisionPickup", 0.5f, 0, 0);
		item.tag = "PNV";
		Body(item, 0.3f, true);

		GameObject enemy = Make("Enemy", 0, 0, 20);
		// The head is a child of the enemy, so SendMessageUpwards from the head also reaches the
		// enemy.
		Make("Head", 0, 1.8f, 20, enemy).AddComponent<AIdamageHEAD>();
		GameObject body = Make("DeadBody", 3, 0, 5);
		body.AddComponent<Renderer>();
		// The body fades itself, since target is its own object.
		body.AddComponent<FadeOutDeadBody>().target = body;
		Make("Bullet", 0, 1, 2).AddComponent<RotateBullet>();
		// It is placed at the head's spot, (0, 1.8, 20).
		GameObject headshot = Make("HeadshotSound", 0, 1.8f, 20);
		headshot.AddComponent<AudioSource>();
		HeadshotPlayer voice = headshot.AddComponent<HeadshotPlayer>();
		voice.headshot1 = Clip("headshot");
		voice.headshot2 = Clip("headshot voice");
		GameObject sentry = Make("Sentry", 10, 0, 10);
		// A solid sphere: Linecast hits it, but overlapping another non-trigger collider never
		// raises OnTriggerEnter.
		Body(sentry, 0.5f, false);
		sentry.AddComponent<SentryGun>();

		GameObject lightning = Make("Lightning", 0, 50, 0);
		lightning.AddComponent<Light>().color = Color.black;
		GameObject sphere = Make("LightningSphere", 0, 50, 0);
		// Alpha 0 and the black light leave the lightning dark at the start.
		sphere.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
		lightning.AddComponent<LightningController>().lightningSphere = sphere;

		GameObject sparks = Make("Sparks", 5, 1, 5);
		// The emitter keeps its own copy of this array, so particleCount is 4 and later edits must
		// go back through particles.
		sparks.AddComponent<ParticleEmitter>().particles = new[]
		{
			new Particle { position = new Vector3(5, 1, 5), energy = 12 },
			new Particle { position = new Vector3(5, 2, 5), energy = 4 },
			new Particle { position = new Vector3(5, 3, 5), energy = 15 },
			new Particle { position = new Vector3(5, 4, 5), energy = 8 },
		};
		sparks.AddComponent<findcollideparticles>().explosionObject = Make("ExplosionPrefab", 0, -100, 0).transform;
		rotater spin = Make("Rotater", -5, 1, 5).AddComponent<rotater>();
		spin.xSpeed = 90;
		spin.ySpeed = spin.zSpeed = 0;
		rotater turn = Make("ManualRotater", -5, 1, 8).AddComponent<rotater>();
		turn.manual = true;
		turn.xSpeed = turn.ySpeed = 90;
		Make("LinkBox", 0, 0, 0).AddComponent<NewBehaviourScript>();
	}
}

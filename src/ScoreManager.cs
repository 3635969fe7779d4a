/*
 * Tracks the player's score, rank, kills, headshots and money, and runs an in-game statistics
 * window and an upgrade shop with Unity's immediate-mode GUI. Main looks up the player's
 * PlayerDamageNew, RigidController and Slowmo components, which Update, addScore, the statistics
 * window and every purchase method read or change, so it must run before them. Each frame Update
 * copies health and slow-motion charge into fields, shows the statistics window while Tab is held
 * and toggles the shop, which pauses the game. addScore raises the rank and refills the player,
 * and the shop methods spend Money to heal or to raise jump, sprint and slow-motion levels,
 * playing a success or error sound.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
[ExecuteInEditMode]
public class ScoreManager : MonoBehaviour
{
	public int currentScore;

	public int Money;

	public float time;

	public Texture hitCrosshairTexture;

	/// <summary>
	/// Opacity of the hit crosshair, copied from time each frame, so it fades from 1 to 0 over one
	/// second of scaled time after DrawCrosshair.
	/// </summary>
	private float alphaHit;

	public AudioClip hitSound;

	public GUISkin mySkin;

	public int pointsToNextRank;

	public int rank;

	public AudioClip rankSound;

	public Rect windowRect;

	public int killed;

	public int headshots;

	public bool showGU;

	public Texture2D healthTexture;

	public Texture2D healthBorder;

	public Texture2D SlowTexture;

	public Texture2D SlowBorder;

	public int JumpLevel;

	public float health;

	public float Maxhealth;

	public PlayerDamageNew health2;

	public GameObject PlayerObject;

	public GameObject PlayerObjectSlow;

	public RigidController Skill;

	public bool jmpboth;

	public Slowmo slowmo1;

	public float maxSlow;

	public float currSlow;

	public Rect windowShop;

	public bool showShop;

	public Texture2D ADD_health;

	public int ADD_health_coast;

	public Texture2D ADD_MAXhealth;

	public int ADD_MAXhealth_coast;

	public Texture2D ADD_JUMP;

	public int ADD_JUMP_coast;

	public Texture2D ADD_SPRINT;

	public int ADD_SPRINT_coast;

	public Texture2D ADD_SLOWMO;

	public int ADD_SLOWMO_coast;

	public int SlowLevel;

	public int SprintLevel;

	public Texture2D ADD_Grenade;

	public Texture2D ammo_Wwind;

	public AudioClip BuyUpgrade;

	public AudioClip errorbuy;

	public ScoreManager()
	{
		pointsToNextRank = 50;
		// Starting rects of the statistics and shop windows; OnGUI stores back the rect GUI.Window
		// returns, so a dragged window keeps its new position.
		windowRect = new Rect(20, 20, 500, 500);
		windowShop = new Rect(300, 200, 400, 400);
	}

	public virtual void Update()
	{
		// Mirrors the player's health and slow-motion charge every frame so the bars in DoMyWindow
		// use values read this frame.
		health = health2.hitPoints;
		Maxhealth = health2.maxHitPoints;
		maxSlow = slowmo1.maxCharge;
		currSlow = slowmo1.currentCharge;
		if (time > 0)
		{
			// Time.deltaTime is scaled, so while the shop holds timeScale at 0 the fade stops;
			// time can end slightly below zero.
			time -= Time.deltaTime;
		}
		alphaHit = time;
		if (Input.GetKey("tab"))
		{
			showGU = true;
		}
		else
		{
			showGU = false;
		}
		// Toggles on button release: opening frees the cursor and freezes scaled time, closing
		// locks the cursor and resumes normal speed.
		if (Input.GetButtonUp("Shop"))
		{
			if (showShop == true)
			{
				showShop = false;
				Screen.lockCursor = true;
				Time.timeScale = 1;
			}
			else
			{
				showShop = true;
				Screen.lockCursor = false;
				Time.timeScale = 0;
			}
		}
	}

	public virtual System.Collections.IEnumerator DrawCrosshair()
	{
		// Waits 0.1 seconds, then shows the hit crosshair at full opacity and plays the hit sound
		// at half volume; Update then fades it out.
		yield return new WaitForSeconds(0.1f);
		time = 1;
		audio.PlayOneShot(hitSound, 0.5f);
	}

	public virtual void addScore(int value2)
	{
		currentScore += value2;
		// At most one rank per call. The threshold grows by the current score, so with the default
		// 50 a score of 50 moves it to 100 and a score of 100 moves it to 200; a single award of
		// 300 from zero still gives one rank and sets the threshold to 350.
		if (currentScore >= pointsToNextRank)
		{
			rank += 1;
			PlayAudioClip(rankSound, transform.position, 1);
			pointsToNextRank += currentScore;
			// Rank-up raises max health by 2 to 4, since the integer Range excludes 5, then
			// refills health and slow-motion charge.
			health2.maxHitPoints = health2.maxHitPoints + UnityEngine.Random.Range(2, 5);
			health2.hitPoints = health2.maxHitPoints;
			slowmo1.currentCharge = slowmo1.maxCharge;
		}
	}

	public virtual void addMoney(int value1)
	{
		Money += value1;
	}

	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		GameObject audioObject = new GameObject("One shot audio");
		audioObject.transform.position = position;
		AudioSource source = (AudioSource)audioObject.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		source.pitch = UnityEngine.Random.Range(0.95f, 1.05f);
		source.Play();
		// Dividing by pitch accounts for faster or slower playback, so a 2 s clip at pitch 1.05 is
		// removed after about 1.9 s.
		UnityEngine.Object.Destroy(audioObject, clip.length / source.pitch);
		return source;
	}

	public virtual void OnGUI()
	{
		if (showGU == true)
		{
			// Window ID 0 is the statistics window and 1 the shop; the lambda drops the ID because
			// DoMyWindow takes none.
			windowRect = GUI.Window(0, windowRect, windowID => DoMyWindow(), "Player Statistic");
		}
		if (showShop == true)
		{
			windowShop = GUI.Window(1, windowShop, DoMyWindowShop, "Shop");
		}
		// The crosshair is drawn centred every frame with alpha alphaHit, so it is invisible until
		// DrawCrosshair sets time.
		GUI.color = new Color(1, 1, 1, alphaHit);
		GUI.DrawTexture(new Rect((Screen.width - hitCrosshairTexture.width) / 2, (Screen.height - hitCrosshairTexture.height) / 2, hitCrosshairTexture.width, hitCrosshairTexture.height), hitCrosshairTexture);
	}

	public virtual void DoMyWindow()
	{
		GUI.skin = mySkin;
		GUIStyle buttonStyle = mySkin.customStyles[0];
		GUI.color = new Color(0, 0, 0);
		GUI.Label(new Rect(5, 20, 100, 60), " Level:");
		GUI.color = new Color(1, 1, 1);
		GUI.Label(new Rect(85, 20, 100, 60), string.Empty + rank);
		GUI.color = new Color(0, 0, 0);
		GUI.Label(new Rect(5, 40, 100, 60), " Score: ");
		GUI.color = new Color(1, 1, 1);
		GUI.Label(new Rect(85, 40, 100, 60), string.Empty + currentScore);
		GUI.color = new Color(0, 0, 0);
		GUI.Label(new Rect(5, 80, 100, 60), " Killed: ");
		GUI.color = new Color(1, 1, 1);
		GUI.Label(new Rect(85, 80, 100, 60), string.Empty + killed);
		GUI.color = new Color(0, 0, 0);
		GUI.Label(new Rect(5, 100, 100, 60), " Headshots: ");
		GUI.color = new Color(1, 1, 1);
		GUI.Label(new Rect(85, 100, 100, 60), string.Empty + headshots);
		float HPHeight;
		float HPBarHeight;
		HPHeight = 140;
		HPBarHeight = HPHeight + 7.1f;
		float bh;
		float hp;
		bh = 200;
		// Fill width is the health fraction of the 200-pixel frame divided by 1.066, so full
		// health gives about 187.6 pixels and 50/100 about 93.8, keeping the bar, which starts 6
		// pixels in, inside the frame.
		hp = ((bh * (health / Maxhealth)) / 1.066f);
		GUI.DrawTexture(new Rect(5, HPHeight, bh, 30), healthBorder);
		GUI.DrawTexture(new Rect(11, HPBarHeight, hp, 15), healthTexture);
		GUI.color = new Color(0, 0, 0);
		GUI.Label(new Rect(60, HPBarHeight - 5, 100, 60), "Health: " + health + "/" + Maxhealth);
		// The slow-motion bar appears only after addslow has set ADD_SLOW_aw, and scales the same
		// way as the health bar.
		if (slowmo1.ADD_SLOW_aw == true)
		{
			GUI.color = new Color(1, 1, 1);
			float SLHeight;
			float SLBarHeight;
			SLHeight = 170;
			SLBarHeight = SLHeight + 7.1f;
			float bgh;
			float hpS;
			bgh = 200;
			hpS = ((bgh * (currSlow / maxSlow)) / 1.066f);
			GUI.DrawTexture(new Rect(5, SLHeight, bgh, 30), SlowBorder);
			GUI.DrawTexture(new Rect(11, SLBarHeight, hpS, 15), SlowTexture);
			GUI.color = new Color(0, 0, 0);
			GUI.Label(new Rect(60, SLBarHeight - 5, 100, 60), "Slowmo: " + Mathf.Round(currSlow) + "/" + Mathf.Round(maxSlow));
		}
	}

	public virtual void DoMyWindowShop(int windowID)
	{
		Screen.showCursor = true;
		GUI.skin = mySkin;
		// Only the top 10 pixels of the shop window act as a drag handle.
		GUI.DragWindow(new Rect(0, 0, 10000, 10));
		GUI.Label(new Rect(10, 25, 200, 60), "Money:    " + Money + " $");
		GUI.DrawTexture(new Rect(1, -62, 399, 200), ammo_Wwind, ScaleMode.ScaleToFit, true, 10);
		GUI.DrawTexture(new Rect(1, 268, 399, 200), ammo_Wwind, ScaleMode.ScaleToFit, true, 10);
		GUI.DrawTexture(new Rect(1, 52, 399, 300), ammo_Wwind, ScaleMode.StretchToFill, true, 10);
		GUI.Label(new Rect(5, 65, 200, 60), " Instant:");
		GUI.Label(new Rect(220, 65, 200, 60), " Upgrades:");
		if (GUI.Button(new Rect(5, 90, 60, 60), ADD_health))
		{
			addhealth();
		}
		GUI.Label(new Rect(3, 150, 200, 60), " Small HP recover: " + ADD_health_coast + " $");
		if (GUI.Button(new Rect(5, 173, 60, 60), ADD_MAXhealth))
		{
			addmaxhealth();
		}
		GUI.Label(new Rect(3, 232, 200, 60), " Full HP recover: " + ADD_MAXhealth_coast + " $");
		if (GUI.Button(new Rect(220, 257, 60, 60), ADD_JUMP))
		{
			addjump();
		}
		GUI.Label(new Rect(217, 315, 200, 60), " Extra jump lv " + JumpLevel + "/10: " + ADD_JUMP_coast + " $");
		if (GUI.Button(new Rect(220, 90, 60, 60), ADD_SLOWMO))
		{
			addslow();
		}
		GUI.Label(new Rect(217, 150, 200, 60), " Slow motion lv " + SlowLevel + "/5: " + ADD_SLOWMO_coast + " $");
		if (GUI.Button(new Rect(220, 173, 60, 60), ADD_SPRINT))
		{
			addsprint();
		}
		GUI.Label(new Rect(217, 232, 200, 60), " Extra sprint lv " + SprintLevel + "/10: " + ADD_SPRINT_coast + " $");
	}

	public virtual void addhealth()
	{
		// Refuses at full health. A purchase adds 20 and clamps at the maximum, so at 90/100 the
		// player still pays the full price for 10 points.
		if (health2.hitPoints == health2.maxHitPoints)
		{
			audio.PlayOneShot(errorbuy);
		}
		else
		{
			if (Money < ADD_health_coast)
			{
				audio.PlayOneShot(errorbuy);
			}
			else
			{
				health2.hitPoints = health2.hitPoints + 20;
				if (health2.hitPoints >= health2.maxHitPoints)
				{
					health2.hitPoints = health2.maxHitPoints;
				}
				audio.PlayOneShot(BuyUpgrade);
				Money -= ADD_health_coast;
			}
		}
	}

	public virtual void addmaxhealth()
	{
		// Also refuses at full health; otherwise health is set straight to the maximum for
		// ADD_MAXhealth_coast.
		if (health2.hitPoints == health2.maxHitPoints)
		{
			audio.PlayOneShot(errorbuy);
		}
		else
		{
			if (Money < ADD_MAXhealth_coast)
			{
				audio.PlayOneShot(errorbuy);
			}
			else
			{
				health2.hitPoints = health2.maxHitPoints;
				audio.PlayOneShot(BuyUpgrade);
				Money -= ADD_MAXhealth_coast;
			}
		}
	}

	public virtual void addjump()
	{
		// Up to 10 levels, each adding 0.3 jump height and lowering gravity by 0.1; the price
		// rises by 21 to 28 because the integer Range excludes 9, so a cost of 100 becomes 121 to
		// 128.
		if (Money >= ADD_JUMP_coast && JumpLevel < 10)
		{
			audio.PlayOneShot(BuyUpgrade);
			Money -= ADD_JUMP_coast;
			ADD_JUMP_coast += 20 + UnityEngine.Random.Range(1, 9);
			JumpLevel += 1;
			Skill.jumpHeight = Skill.jumpHeight + 0.3f;
			Skill.gravity = Skill.gravity - 0.1f;
		}
		else
		{
			audio.PlayOneShot(errorbuy);
		}
	}

	public virtual void addslow()
	{
		if (Money >= ADD_SLOWMO_coast && SlowLevel < 5)
		{
			// Buying this unlocks the slow-motion bar. Each of the 5 levels adds 1 max charge,
			// refills the charge, and raises the price by 101 to 109 (the integer Range excludes 10).
			slowmo1.ADD_SLOW_aw = true;
			audio.PlayOneShot(BuyUpgrade);
			Money -= ADD_SLOWMO_coast;
			ADD_SLOWMO_coast += 100 + UnityEngine.Random.Range(1, 10);
			SlowLevel += 1;
			slowmo1.maxCharge = slowmo1.maxCharge + 1;
			slowmo1.currentCharge = slowmo1.maxCharge;
		}
		else
		{
			audio.PlayOneShot(errorbuy);
		}
	}

	public virtual void addsprint()
	{
		// Failing either the price or the level cap plays the error sound and changes nothing.
		if (Money >= ADD_SPRINT_coast && SprintLevel < 10)
		{
			audio.PlayOneShot(BuyUpgrade);
			Money -= ADD_SPRINT_coast;
			// Each level raises the price by 51 to 59. Run speed grows four times faster per level
			// than walk or crouch speed.
			ADD_SPRINT_coast += 50 + UnityEngine.Random.Range(1, 10);
			SprintLevel += 1;
			Skill.runSpeed = Skill.runSpeed + 0.6f;
			Skill.walkSpeed = Skill.walkSpeed + 0.15f;
			Skill.crouchSpeed = Skill.crouchSpeed + 0.15f;
		}
		else
		{
			audio.PlayOneShot(errorbuy);
		}
	}

	/// <summary>
	/// kill and headshot2 add the given amount to the counters shown in the statistics window.
	/// </summary>
	public virtual void kill(int val)
	{
		killed += val;
	}

	public virtual void headshot2(int val2)
	{
		headshots += val2;
	}

	public virtual void Main()
	{
		// Update reads health2 and slowmo1 every frame and the shop changes Skill, so these
		// lookups must succeed before those run.
		health2 = (PlayerDamageNew)PlayerObject.GetComponent(typeof(PlayerDamageNew));
		Skill = (RigidController)PlayerObject.GetComponent(typeof(RigidController));
		slowmo1 = (Slowmo)PlayerObjectSlow.GetComponent(typeof(Slowmo));
	}
}

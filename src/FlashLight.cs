/*
 * Drives a hand-held flashlight: once Igotflash sets abble, the Flash button toggles linkedLight
 * with switch sounds, and Drop_Flash throws a physics copy forward and disables further use. Power
 * drains at speed per second while the light is on and refills at half that rate while it is off,
 * switching the light off when power reaches zero. Below a quarter of maxPower the intensity
 * flickers, and the light's colour is greyed in proportion to stored power.
 */
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class FlashLight : MonoBehaviour
{
	public GameObject dropPosition;

	public Rigidbody flashModel;

	public AudioClip dropSound;

	public Light linkedLight;

	public AudioClip switchon;

	public AudioClip switchoff;

	public bool abble;

	public bool is_on;

	public float maxPower;

	private float currentPower;

	public float speed;

	private float alpha;

	private float duration;

	private float baseIntensity;

	public FlashLight()
	{
		maxPower = 100;
		speed = 5f;
		duration = 0.2f;
	}

	public virtual void Start()
	{
		currentPower = maxPower;
		baseIntensity = linkedLight.light.intensity;
	}

	public virtual void Update()
	{
		if (Input.GetButtonUp("Flash") && abble)
		{
			if (is_on)
			{
				flash_off();
				is_on = false;
			}
			else
			{
				flash_on();
				is_on = true;
				linkedLight.light.intensity = baseIntensity;
			}
		}
		if (Input.GetButtonUp("Drop_Flash") && abble)
		{
			DropFlash();
		}
		// The flicker cycles every duration seconds (0.2 by default) around baseIntensity with a
		// 0.5 swing plus a random 0.1 to 1 boost; with maxPower 100 it starts below 25.
		if (currentPower < maxPower / 4 && linkedLight.enabled)
		{
			float phase = Time.time / duration * 2 * Mathf.PI;
			float flicker = Mathf.Cos(phase) * 0.5f + baseIntensity;
			linkedLight.light.intensity = flicker + UnityEngine.Random.Range(0.1f, 1);
		}
		// Every channel is power over maxPower, so 50 of 100 gives a mid grey with alpha 0.5.
		linkedLight.light.color = new Color(alpha / maxPower, alpha / maxPower, alpha / maxPower, alpha / maxPower);
		alpha = currentPower;
		if (is_on)
		{
			if (currentPower > 0)
			{
				// With speed 5 and maxPower 100, a full charge lasts 20 seconds on and refills
				// from empty in 40 seconds off.
				currentPower -= Time.deltaTime * speed;
			}
			if (currentPower <= 0)
			{
				flash_off();
				is_on = false;
			}
		}
		if (!is_on && currentPower < maxPower)
		{
			currentPower += Time.deltaTime * speed / 2;
		}
	}

	public virtual void flash_on()
	{
		this.audio.PlayOneShot(switchon);
		linkedLight.enabled = true;
	}

	public virtual void flash_off()
	{
		this.audio.PlayOneShot(switchoff);
		linkedLight.enabled = false;
	}

	public virtual void Igotflash()
	{
		abble = true;
	}

	public virtual void DropFlash()
	{
		this.audio.PlayOneShot(dropSound);
		flash_off();
		is_on = false;
		abble = false;
		Rigidbody droppedFlash = (Rigidbody) Instantiate(flashModel, dropPosition.transform.position, dropPosition.transform.rotation);
		// The speed is 8 along this object's local forward axis, turned into a world-space
		// direction.
		droppedFlash.velocity = transform.TransformDirection(new Vector3(0f, 0f, 8f));
	}

	public virtual void Main()
	{
	}
}

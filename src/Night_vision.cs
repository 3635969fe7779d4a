/*
 * Toggles a night-vision mode by switching a light and several camera effects on this object, and
 * tells parent objects the new state through SendMessageUpwards. Main fills the component fields,
 * and Start needs them, because it reads the vignette. Start records the vignette's intensity and
 * begins in the off state. Update toggles or drops the device only while abble is set. Igotpnv
 * sets abble, and dropping clears it and throws a physics copy forward.
 */
using System;
using UnityEngine;
[Serializable]
public class Night_vision : MonoBehaviour
{
	public GameObject dropPosition;
	public Rigidbody pnvDrop;
	public AudioClip dropSound;
	public bool abble;
	public bool is_on = true;
	public AudioClip SwitchOn;
	public AudioClip SwitchOff;
	private Light lamp;
	private ContrastStretchEffect contrast;
	private NoiseEffect noise;
	private GrayscaleEffect color_fill;
	private Vignetting vignetting;
	private Fisheye fisheye;
	public int startintensity;
	public bool aimed;
	private MotionBlur slowblur;
	public virtual void Start()
	{
		// Rounds the vignette intensity to an int; nv_off restores this value after nv_on has
		// raised it to 5.
		startintensity = System.Convert.ToInt32(vignetting.intensity);
		nv_off();
		is_on = false;
	}
	
	public virtual void nv_off()
	{
		audio.PlayOneShot(SwitchOff);
		lamp.enabled = false;
		noise.enabled = false;
		color_fill.enabled = false;
		// While aimed is set the vignette stays enabled, and only its intensity is reset.
		if (!aimed)
		{
			vignetting.enabled = false;
		}
		vignetting.intensity = startintensity;
		fisheye.enabled = false;
		SendMessageUpwards("im_nopnv");
	}
	
	public virtual void nv_on()
	{
		audio.PlayOneShot(SwitchOn);
		lamp.enabled = true;
		noise.enabled = true;
		color_fill.enabled = true;
		vignetting.enabled = true;
		vignetting.intensity = 5;
		fisheye.enabled = true;
		SendMessageUpwards("im_pnv");
	}
	
	public virtual void Update()
	{
		if (Input.GetButtonUp("NightVision") && abble)
		{
			if (is_on)
			{
				nv_off();
				is_on = false;
			}
			else
			{
				nv_on();
				is_on = true;
			}
		}
		if (Input.GetButtonUp("DropNightvision") && abble)
		{
			DropNight();
		}
	}
	
	public virtual void Igotpnv()
	{
		abble = true;
	}
	
	public virtual void DropNight()
	{
		audio.PlayOneShot(dropSound);
		// Turning off first restores the vignette and notifies parents before the device is lost.
		nv_off();
		is_on = false;
		abble = false;
		var rigidbodyInstance = Instantiate(pnvDrop, dropPosition.transform.position, dropPosition.transform.rotation) as Rigidbody;
		// Sends the drop off at 8 units per second along this object's local forward axis,
		// converted to world space.
		rigidbodyInstance.velocity = transform.TransformDirection(new Vector3(0, 0, 8));
	}
	
	public virtual void Exit()
	{
		vignetting.intensity = startintensity;
	}
	
	public virtual void im_aiming()
	{
		aimed = true;
	}
	
	public virtual void im_noaiming()
	{
		aimed = false;
	}
	public virtual void Main()
	{
		lamp = gameObject.GetComponent(typeof(Light)) as Light;
		contrast = gameObject.GetComponent(typeof(ContrastStretchEffect)) as ContrastStretchEffect;
		noise = gameObject.GetComponent(typeof(NoiseEffect)) as NoiseEffect;
		color_fill = gameObject.GetComponent(typeof(GrayscaleEffect)) as GrayscaleEffect;
		vignetting = gameObject.GetComponent(typeof(Vignetting)) as Vignetting;
		fisheye = gameObject.GetComponent(typeof(Fisheye)) as Fisheye;
		slowblur = gameObject.GetComponent(typeof(MotionBlur)) as MotionBlur;
	}
	
}

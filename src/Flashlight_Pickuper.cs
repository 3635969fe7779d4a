/*
 * When a collider tagged Flashlight enters this trigger, plays the pickup sound, sends Igotflash
 * to flashgo (FlashLight uses it to enable the light) and destroys the picked-up object.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Flashlight_Pickuper : MonoBehaviour
{
	private RaycastHit hit;

	private float rayDistance;

	private Vector3 contactPoint;

	public GameObject flashgo;

	public AudioClip PickupSound;

	public Flashlight_Pickuper()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Flashlight"))
		{
			this.audio.PlayOneShot(PickupSound);
			flashgo.SendMessage("Igotflash");
			Destroy(other.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}

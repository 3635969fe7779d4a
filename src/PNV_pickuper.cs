/*
 * On touching a collider tagged PNV, plays a sound, calls Igotpnv on pnvgo so it can be used, and
 * destroys the touched object.
 */
using System;
using UnityEngine;
[Serializable]
public class PNV_pickuper : MonoBehaviour
{
	private RaycastHit hit;
	private float rayDistance;
	private Vector3 contactPoint;
	public GameObject pnvgo;
	public AudioClip PickupSound;
	public virtual void OnTriggerEnter( Collider other  )
	{
		if (other.CompareTag("PNV"))
		{
			audio.PlayOneShot(PickupSound);
			pnvgo.SendMessage("Igotpnv");
			Destroy(other.gameObject);
		}
	}
	public virtual void Main(){}
}

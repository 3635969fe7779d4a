/*
 * Toggles slow motion with the Slowmo button, draining a charge while slow and refilling it at a
 * third of that rate otherwise. slowblur is assigned only in Main, so Main must run before Update
 * touches it.
 */
using UnityEngine;
[System.Serializable]
public class Slowmo : MonoBehaviour {
 
	public float slowTime = 0.35F;
	bool is_slow = false;
	public float maxCharge = 3f;
	public float currentCharge;
	public float speed = 1f;
	public AudioClip slowmoON;
	public AudioClip slowmoOFF;
	public bool ADD_SLOW_aw;
	private MotionBlur slowblur;
	
	public virtual void Start()
	{
		currentCharge = maxCharge;
	}
	
	public virtual void Update()
	{
		if (Input.GetButtonDown("Slowmo"))
		{
			// Entering slow motion needs the flag set and at least 30% charge, e.g. 0.9 of 3; any
			// other press switches slow motion off.
			if(is_slow == false && ADD_SLOW_aw == true && currentCharge >= maxCharge*0.3f) {
				Time.timeScale = slowTime; 
				is_slow = true;
				audio.PlayOneShot(slowmoON);
				slowblur.enabled = true;
			}
			else {
				Time.timeScale = 1.0f;
				is_slow = false;	
				audio.PlayOneShot(slowmoOFF);
				slowblur.enabled = false;
			}
			// Scales the physics step with time, e.g. 0.02 × 0.35 = 0.007.
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
 		}
		// go back to normal speed when charge ends

		if(currentCharge <= 0) {
			Time.timeScale = 1.0f;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			is_slow = false;
			slowblur.enabled = false;
		}
		// drain charge while in slowmo, recharge otherwise
		
		if(is_slow == true) {
			if(currentCharge >= 0) currentCharge -= Time.deltaTime*speed;
		}
		else if(currentCharge <= maxCharge) currentCharge += Time.deltaTime*(speed/3);
		
	}
	
	public virtual void Main(){
		slowblur = (MotionBlur) gameObject.GetComponent(typeof(MotionBlur));
	}
}

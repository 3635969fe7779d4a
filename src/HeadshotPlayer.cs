/*
 * On Start, plays both headshot clips at once through the object's AudioSource, so the two
 * one-shots overlap.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HeadshotPlayer : MonoBehaviour
{
	public AudioClip headshot1;

	public AudioClip headshot2;

	public HeadshotPlayer()
	{
	}

	public virtual void Start()
	{
		this.audio.PlayOneShot(headshot1);
		this.audio.PlayOneShot(headshot2);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

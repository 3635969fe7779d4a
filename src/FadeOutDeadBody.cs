/*
 * Lowers the target material's alpha each frame until it reaches zero.
 */
using System;
using UnityEngine;
[Serializable]
public class FadeOutDeadBody : MonoBehaviour
{
	public GameObject target;
	public float fadeDuration;
	
	public FadeOutDeadBody()
	{
		fadeDuration = 3f;
	}
	
	public virtual void Update()
	{
		//Make the dead bideo fade out to disapear 
		if (!(target.renderer.material.color.a <= 0))
		{
			Color color = target.renderer.material.color;
			// Alpha drops one unit per fadeDuration seconds, so from 1 it is a 3 s fade by
			// default.
			color.a -= Time.deltaTime / fadeDuration;
			target.renderer.material.color = color;
		}
	}
	public virtual void Main(){}
}

/*
 * Pairs an animation clip with a movement velocity; Init flattens that velocity onto the
 * horizontal plane and caches its speed and angle.
 */
using UnityEngine;

[System.Serializable]
public class MoveAnimation
{
	public AnimationClip clip;
	public Vector3 velocity = new Vector3(0,0,0);
	//These values are set at runtime
	[HideInInspector] public float weight;
	[HideInInspector] public bool currentBest;
	[HideInInspector] public float speed;
	[HideInInspector] public float angle;
	
	public virtual void Init()
	{
		// Zeroing y keeps vertical motion out of speed.
		velocity.y = 0;
		speed = velocity.magnitude;
		angle = PlayerAnimation.HorizontalAngle(velocity);
	}
}

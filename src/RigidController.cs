using System;
using UnityEngine;

/// <summary>
/// The player's movement settings, raised by the shop's jump and sprint upgrades.
/// </summary>
[Serializable]
public class RigidController : MonoBehaviour
{
	public float jumpHeight;

	public float gravity;

	public float runSpeed;

	public float walkSpeed;

	public float crouchSpeed;
}

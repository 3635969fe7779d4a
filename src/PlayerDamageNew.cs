using System;
using UnityEngine;

/// <summary>
/// The player's health, read and written by ScoreManager's statistics window, ranks and shop.
/// </summary>
[Serializable]
public class PlayerDamageNew : MonoBehaviour
{
	public float hitPoints;

	public float maxHitPoints;
}

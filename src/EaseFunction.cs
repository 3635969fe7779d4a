using UnityEngine;

public partial class iTween : MonoBehaviour
{
	/// <summary>
	/// An easing curve of iTween: the value between start and end at progress value (0 to 1).
	/// </summary>
	public delegate float EaseFunction(float start, float end, float value);
}

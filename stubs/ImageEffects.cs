// Stand-ins for Unity's Standard Assets image effects: behaviours that render nothing; src/ only
// switches them on and off and sets the vignette's intensity.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}

public class ContrastStretchEffect : MonoBehaviour
{
}

public class NoiseEffect : MonoBehaviour
{
}

public class GrayscaleEffect : MonoBehaviour
{
}

public class Vignetting : MonoBehaviour
{
	public float intensity;
}

public class Fisheye : MonoBehaviour
{
}

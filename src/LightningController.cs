/*
 * Produces lightning strikes on this object's Light and on a sphere. On Start a coroutine fires
 * one strike, waits a random time and repeats forever. Each strike snaps the light to white and
 * the sphere to half alpha, then fades both back to zero.
 */
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class LightningController : MonoBehaviour
{
	public GameObject lightningSphere;

	public LightningController()
	{
	}

	public virtual void Start()
	{
		StartCoroutine(lightning());
	}

	public virtual void lightningFlashes()
	{
		Hash flashOn = new Hash();
		flashOn.Add("r", 1);
		flashOn.Add("g", 1);
		flashOn.Add("b", 1);
		flashOn.Add("time", 0.01f);
		iTween.lightTo(gameObject, flashOn);
		Hash flashOff = new Hash();
		flashOff.Add("r", 0);
		flashOff.Add("g", 0);
		flashOff.Add("b", 0);
		flashOff.Add("time", 0.2f);
		// The off tween begins after 0.02 seconds and has the same color type, so it ends the on
		// tween if that is still running.
		flashOff.Add("delay", 0.02f);
		iTween.lightTo(gameObject, flashOff);
		Hash sphereOn = new Hash();
		sphereOn.Add("alpha", 0.5f);
		sphereOn.Add("time", 0.01f);
		iTween.fadeTo(lightningSphere, sphereOn);
		Hash sphereOff = new Hash();
		sphereOff.Add("alpha", 0);
		sphereOff.Add("time", 0.2f);
		sphereOff.Add("delay", 0.02f);
		// fadeTo fades the sphere's material alpha unless the sphere carries a Light, in which
		// case it fades that light's intensity.
		iTween.fadeTo(lightningSphere, sphereOff);
	}

	public virtual IEnumerator lightning()
	{
		while (true)
		{
			// With int arguments the integer overload is used, so the wait is a whole 0 to 19
			// seconds; a 0 lets the next strike follow one frame later.
			float rand = Random.Range(0, 20);
			lightningFlashes();
			yield return new WaitForSeconds(rand);
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

using UnityEngine;

[System.Serializable]
public class SentryGun : MonoBehaviour {
	public float attackRange = 30.0F;
	public float shootAngleDistance = 10.0F;
    public Transform target;

    public virtual void Start ()  {
        // Set the target as the GameObject tagged player.
		if (target == null && GameObject.FindWithTag("Player"))
		    target = GameObject.FindWithTag("Player").transform;
	}

    public virtual void Update () {
        // If there is no target, exit the function.
		if (target == null) 
			return;

        // If we cannot see the target exit the funtion.
        if (!CanSeeTarget())
            return;

        // Rotate the current transform (aka the turret) over time in the direction of the target.
		Vector3 direction = target.position;
		Quaternion rotation = 
			Quaternion.LookRotation(direction - transform.position, Vector3.up);
		// The turret turns a fraction of the remaining angle each frame, so it eases in and never
		// quite lands. At 60 fps that is about 3% per frame.
		transform.rotation = 
			Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2);

		// If the angle between the current position and target position is less than the 
		// the shootAngleDistance then we send the message Fire.
		Vector3 forward = transform.TransformDirection (Vector3.forward);
		Vector3 targetDir = target.position - transform.position;  
		// With the default options, SendMessage logs an error if no component here has Fire.
		if (Vector3.Angle (forward, targetDir) < shootAngleDistance)
			SendMessage("Fire");
	}

	// Custom fuction for fetching whether we can see the target.
    public virtual bool CanSeeTarget () {
        // Update has already returned on a null target, so target is set here.
        if (Vector3.Distance(transform.position, target.position) > attackRange)
            return false;

        RaycastHit hit = new RaycastHit();
        // Linecast reports the first collider on the line. This is true only when that collider's
        // transform is the target itself, so a collider on a child or anything in between fails.
        if (Physics.Linecast (transform.position, target.position, out hit) 
            && hit.transform == target) {
            return true;
        }
        return false;
    }  
}

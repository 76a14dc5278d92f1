/*
 * Feeds the Animator a Velocity value from how far the object moved since the last frame.
 */
using UnityEngine;

public class VelociraptorController : MonoBehaviour {

	Transform thisTransform;
	Animator anim;
	Vector3 lastPos;	

	void Start () {
		
		thisTransform = transform;
		anim = GetComponent<Animator> ();
		lastPos = thisTransform.position;
	}

	void Update () {

		// Calculate speed
		float speed = 1 / Time.deltaTime * (lastPos - thisTransform.position).magnitude;

		// Set animation speed property.
        anim.SetFloat("Velocity", speed);
		Debug.Log(speed);

		// Saved after use, so 0.1 units moved in a 0.02 s frame gives Velocity 5.
		lastPos = thisTransform.position;
		
	}

}

/*
 * Each frame, turns to face Target when within 30 units; inside 10 units it also switches to the
 * run animation and walks toward it.
 */
using UnityEngine;

public class Lookat : MonoBehaviour {
	public Transform Target;
	float dis = 30;
    float follow = 10;
	// Update is called once per frame
	void Update () {
        float dist = Vector3.Distance(Target.position, transform.position);
        
		if (dist <= dis) {
			transform.LookAt (Target);
		}
        if (dist <= follow)
        {
            GetComponent<Animation>().Stop("idle");
            GetComponent<Animation>().CrossFade("run");
            // LookAt has already turned the object toward Target, so forward movement closes the
            // distance at 3 units per second.
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
        }
	}
}

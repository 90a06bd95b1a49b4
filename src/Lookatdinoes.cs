/*
 * Chases Target every frame: within 30 units the object turns to face it, and within 10 units it
 * stops idling, cross-fades to run and advances.
 */
using UnityEngine;

public class Lookatdinoes : MonoBehaviour {

    public Transform Target;
    float dis = 30;
    float follow = 10;
    // Update is called once per frame
    void Update()
    {
        float dist = Vector3.Distance(Target.position, transform.position);

        if (dist <= dis)
        {
            transform.LookAt(Target);
        }
        if (dist <= follow)
        {
            GetComponent<Animation>().Stop("idle");
            GetComponent<Animation>().CrossFade("run");
            // Scaling by deltaTime keeps the speed at 3 units per second at any frame rate.
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
        }
    }
}

/*
 * Drives a dinosaur that wanders between random objects tagged "point" and, while alert is true,
 * charges the main camera, attacks and then goes back to wandering. It moves by facing targetPos
 * and translating forward at dinoSpeed each frame. The mode field steps from walk to run to
 * attack, so each animation change fires once per transition.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class dinoWalk : MonoBehaviour {
    public enum AnimalMode {
        attack,
        run,
        walk
    };

    public int stoppingDistance;
    public float remainingDis;
    private NavMeshAgent agent;
    public GameObject[] points;
    public bool alert = false;
    private Animation anim;
    public AnimalMode mode = AnimalMode.walk;
    public string attackAnimation = string.Empty;
    public float dinoSpeed = 5f;
    public Vector3 targetPos = Vector3.zero;



    void Start() {
        alert = false;
        // At least one tagged point must exist, because with none Random.Range(0, 0) returns 0 and
        // indexing the empty array throws.
        points = GameObject.FindGameObjectsWithTag("point");
        agent = this.GetComponent<NavMeshAgent>();
        agent.destination = points[UnityEngine.Random.Range(0, points.Length)].transform.position;
        agent.stoppingDistance = stoppingDistance;
        if (this.gameObject.name == "parasaurolophusParent") {
            anim = this.GetComponentInChildren<Animation>();
        } else {
            anim = this.GetComponent<Animation>();
        }
        mode = AnimalMode.walk;
        anim.Play("walk");

        // Only carnotaurus gets an attack clip; any other name keeps the empty attackAnimation.
        switch (this.gameObject.name) {
            case "carnotaurus":
                attackAnimation = "bite";
                break;
        }

        targetPos = points[UnityEngine.Random.Range(0, points.Length)].transform.position;

    }

    void Update() {
        remainingDis = agent.remainingDistance;
        if (alert == false) {
            // Within 2 units of the current point, a new random point is picked, which can be the
            // same one.
            if (Vector3.Distance(transform.position, targetPos) <= 2) {
                targetPos = points[UnityEngine.Random.Range(0, points.Length)].transform.position;
            }
        } else {
            targetPos = Camera.main.transform.position;
            if (mode.Equals(AnimalMode.walk)) {
                mode = AnimalMode.run;
                RunToPlayer();
            }
            // Mode moves from run to attack here, so AttackPlayer runs once per charge even though
            // this check repeats every frame in range.
            if (Vector3.Distance(this.transform.position, targetPos) < stoppingDistance) {
                if (mode.Equals(AnimalMode.run)) {
                    mode = AnimalMode.attack;
                    AttackPlayer();
                }
                Debug.Log("house full go home");
            }
        }       
        
        this.transform.LookAt(targetPos);
        transform.Translate(Vector3.forward * Time.deltaTime * dinoSpeed);
    }

    private void RunToPlayer() {
        anim.Stop();
        anim.Play("run");
    }

    private void AttackPlayer() {
        anim.Stop();
        anim.Play(attackAnimation);
        // After 1.05 seconds, BackToWalk clears alert, picks a new point and resumes walking.
        this.Invoke("BackToWalk", 1.05f);
    }

    void BackToWalk() {
        alert = false;
        targetPos = points[UnityEngine.Random.Range(0, points.Length)].transform.position;
        mode = AnimalMode.walk;
        anim.Play("walk");
    }

    void killPlayer() {
        Debug.Log("game over");
    }
}

/*
 * Wanders a dinosaur between random "point" objects with its NavMeshAgent and, while alert is
 * true, steers the agent at the main camera. Getting within stoppingDistance calls missionFailed
 * on the gamemanager of the object named "handler".
 */
using UnityEngine;
using UnityEngine.UI;

public class dinoWalks : MonoBehaviour
{
    public int stoppingDistance;
    private NavMeshAgent agent;
    private GameObject[] points;
    public bool alert = false;

    void Start()
    {
        alert = false;
        points = GameObject.FindGameObjectsWithTag("point");
        agent = this.GetComponent<NavMeshAgent>();
        agent.destination = points[Random.Range(0, points.Length)].transform.position;
        agent.stoppingDistance = stoppingDistance;
        this.GetComponent<Animation>().Play("walk");
    }

    void Update()
    {
        if (alert == false)
        {
            // A new point is chosen once the agent is within stoppingDistance plus 2; the enabled
            // check skips this while the agent is inactive.
            if (this.agent.isActiveAndEnabled && this.agent.remainingDistance <= stoppingDistance+2)
            {
                agent.destination = points[Random.Range(0, points.Length)].transform.position;

            }
        }
        else
        {
            this.agent.destination = Camera.main.transform.position;
            this.GetComponent<Animation>().Play("run");
            // A remaining distance of exactly zero does not count as reaching the camera.
            if (this.agent.remainingDistance < stoppingDistance && this.agent.remainingDistance!=0)
            {
                GameObject.Find("handler").GetComponent<gamemanager>().missionFailed();
            }
        }
    }

    void killPlayer()
    {
        Debug.Log("game over");

    }

}

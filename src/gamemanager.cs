/*
 * Shows the mission complete or mission failed panel and freezes play by setting Time.timeScale to
 * 0. Start sets the scale back to 1, because it is global and stays 0 across scene loads.
 */
using UnityEngine;

public class gamemanager : MonoBehaviour
{

    public GameObject missionCompletePanel;
    public GameObject missionFailedPanel;
	// Use this for initialization
	void Start ()
    {
        Time.timeScale = 1;
	}
	
	public void missionComplete()
    {
        Debug.Log("TimeScale = 0");
        missionCompletePanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void missionFailed()
    {
        Debug.Log("TimeScale = 0");
        missionFailedPanel.SetActive(true);
        Time.timeScale = 0;
    }

    

   
    
}

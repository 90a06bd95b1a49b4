/*
 * Tracks player health: each collision with an object whose tag contains "dino" removes one point,
 * and reaching zero empties the slider, shows the blood splash for one second and switches the GUI
 * manager to GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class player : MonoBehaviour {

    public float currentHealth;
    public float fullHealth; 
    public Slider slider;

    public GameObject bloodsplash;
	// Use this for initialization
	void Start () {
        currentHealth = fullHealth;
        // The slider starts at 100 whatever fullHealth is.
        slider.value = 100;
        bloodsplash.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnCollisionEnter(Collision collision)
    { 
        Debug.Log("Collided with : " + collision.gameObject.name);

        if (collision.gameObject.tag.Contains("dino"))
        {
            currentHealth -= 1;
            Debug.Log("game overrrrrrrrrrr");
            // With fullHealth 3, the third hit brings health to 0 and ends the game.
            if (currentHealth <= 0)
            {
                Debug.Log("GameOver");
                currentHealth = 0;
                slider.value = 0;
                bloodsplash.SetActive(true);
                StartCoroutine(Delay());
                GuiManagers.Instance.currentState = GuiManagers.MainStates.GameOver;
            }
        }
    }
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(1);
        bloodsplash.SetActive(false);
    }
}

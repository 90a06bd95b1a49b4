/*
 * Handles damage from objects whose tag contains "dino": while health is above zero, each hit
 * costs one point, lowers the slider by 5 and shows the blood splash for a second; a hit at zero
 * or below sets GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerhealth : MonoBehaviour {

    public float currentHealth;
    public float fullHealth; 
    public Slider slider;

    public GameObject bloodsplash;
	// Use this for initialization
	void Start () {
        currentHealth = fullHealth;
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
            // Game over takes one hit after health runs out: with fullHealth 3, three hits bring
            // health to 0 and the slider to 85, and the fourth hit ends the game.
            if (currentHealth <= 0)
            {
                Debug.Log("GameOver");
                GuiManagers.Instance.currentState = GuiManagers.MainStates.GameOver;
            }
            else
            {
                currentHealth -= 1;
                Debug.Log("game overrrrrrrrrrr");
                slider.value -= 5;
                bloodsplash.SetActive(true);
                StartCoroutine(Delay());
            }
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(1);
        bloodsplash.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

public class Highscordisplay : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		// The object name selects the label; other names leave the text untouched.
		if (transform.name == "scoretxt")
        {
            gameObject.GetComponent<Text>().text = ScoreManager.enmykilled.ToString();
        }
        if (transform.name == "highscoretxt")
        {
            // Shows 0 until "highscore" has been saved.
            gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("highscore").ToString();
        }
    }
}

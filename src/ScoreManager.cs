using UnityEngine;

public class ScoreManager : MonoBehaviour {

    public static int enmykilled;

	// Update is called once per frame
	void Update () {
        if (enmykilled > PlayerPrefs.GetInt("highscore"))
            PlayerPrefs.SetInt("highscore", enmykilled);
	}
}

using UnityEngine;

public class hideOnStart1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Removes this whole object three seconds after its first active frame.
        Destroy(gameObject, 3f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void Hide()
    {

    }
}

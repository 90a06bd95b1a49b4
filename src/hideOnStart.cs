using UnityEngine;

public class hideOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Hides the mesh only; the object, its colliders and scripts stay active.
        GetComponent<MeshRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

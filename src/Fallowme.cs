using UnityEngine;

public class Fallowme : MonoBehaviour {

	// Use this for initialization
    
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 80 units per second along local left until world z reaches 950.
		if(this.gameObject.transform.position.z < 950)
        transform.Translate(Vector3.left * 80 * Time.deltaTime );
	}
    
}

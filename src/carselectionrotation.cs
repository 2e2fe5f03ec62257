using UnityEngine;

public class carselectionrotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Turns -50 degrees per second around local Y. deltaTime keeps the speed independent of
        // frame rate.
        transform.Rotate(0, (-50) * Time.deltaTime, 0);
	}
}

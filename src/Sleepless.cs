using UnityEngine;

public class Sleepless : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		// Woken every frame so physics never lets this body sleep.
		rigidbody.WakeUp();
	}
}

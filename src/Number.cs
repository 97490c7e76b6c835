/*
 * Shows one digit by activating only the numberObjects entry whose index equals the number; the
 * starting value of -1 hides them all.
 */
using UnityEngine;

public class Number : MonoBehaviour {
	
	public GameObject[] numberObjects;
	
	private int length;
	
	private int dispNumber = -1;

	// Use this for initialization
	void Start () {
		length = numberObjects.Length;
		SetNumber (dispNumber);
	}
	
	public void SetNumber(int number){
		dispNumber = number;
		for (int i = 0; i < length; i++){
			numberObjects [i].active = (i == dispNumber);
		}
	}
}

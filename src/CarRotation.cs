/*
 * Turns this object one degree per frame about the world up axis.
 */
using UnityEngine;

public class CarRotation : MonoBehaviour {

	void Start () {
		
	}
	
	
	void Update () {

		transform.Rotate(0, 1, 0, Space.World);
		
	}
}

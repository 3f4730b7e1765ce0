/*
 * Fails the running level when an object tagged Car enters this trigger.
 */
using UnityEngine;

public class DeathPoint : MonoBehaviour {

	public void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Car")
		{
			play_scene_code.instance.LevelFailed ();
		}
	}


}

/*
 * Keeps the name of the last object whose 2D collider entered this trigger.
 */
using UnityEngine;

public class CheckWheel : MonoBehaviour {

	[HideInInspector]
	public string value;

	void OnTriggerEnter2D(Collider2D other){
		value = other.gameObject.name;
	}

}

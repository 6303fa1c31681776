/*
 * Spins its object about the local Y axis, 25 degrees per second accumulated in timer.
 */
using UnityEngine;

public class ItemRotate : MonoBehaviour {
	float timer = 0.0f;

	void Update () {
		timer += Time.deltaTime * 25;
		gameObject.transform.localRotation = Quaternion.Euler(gameObject.transform.localRotation.x,timer,gameObject.transform.localRotation.z);
	}
}

/*
 * Gives an object a short physical life: its collider turns on after one second and its first
 * collision plays the chip sound. After five seconds its Rigidbody and this script are removed.
 */
using UnityEngine;

public class DestroyObj : MonoBehaviour {

	private BoxCollider bc;
	private bool colidiu = false;

	// Use this for initialization
	void Start () {
		Invoke ("DestroyThis", 5);
		bc = GetComponent<BoxCollider>();
		bc.enabled = false;
		Invoke ("ActiveThis", 1f);
	}

	private void ActiveThis(){
		bc.enabled = true;
	}

	private void DestroyThis(){
		Destroy (GetComponent<Rigidbody> ());
		Destroy (this);
	}

	void OnCollisionEnter(Collision collision) {
		if (!colidiu) {
			SoundController sound = FindObjectOfType<SoundController>();
			sound.PlaySound(soundsGame.chip);
			colidiu = true;
		}
	}

}

using UnityEngine;

public class DestroyText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Invoke looks the method up by name, so renaming DestroyObject silently stops the
		// one-second removal.
		Invoke ("DestroyObject", 1.0f);
	}

	private void DestroyObject(){
		Destroy (this.gameObject);
	}

}

/*
 * Cycles the one camera the scene lookup finds through a list of mount points. Each ButtonChange
 * advances and wraps the index, updates the label, and reparents the camera with an identity local
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class CamerasController : MonoBehaviour {

	public Camera cameraGame;
	public Transform[] camsPos;
	public Text txtCamera;
	private int pos = 0;

	// Use this for initialization
	void Start () {
		ButtonChange ();
	}

	public void ButtonChange(){
		// The index is advanced before use, so the call from Start already moves to index 1; with
		// three mounts the label first reads Camera 02.
		pos++;
		if (pos >= camsPos.Length) {
			pos = 0;
		}

		txtCamera.text = "Camera 0" + (pos + 1);


		Debug.Log ("Pos " + pos);
		Debug.Log ("PosLenght " + camsPos.Length);

		cameraGame = FindObjectOfType<Camera> ();
		cameraGame.transform.SetParent (camsPos [pos]);
		cameraGame.transform.localScale = Vector3.one;
		cameraGame.transform.localPosition = Vector3.zero;
		cameraGame.transform.localRotation = Quaternion.identity;

	}
}

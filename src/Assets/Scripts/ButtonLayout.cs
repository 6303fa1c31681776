/*
 * Holds the UI references for one button, four text labels and an image; it has no behaviour of
 * its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLayout : MonoBehaviour {

	public Text txtName;
	public Text txtDescription;
	public Text txtPorcentValue;
	public Text txtPrice;

	public Image imgPopular;

	
	// Use this for initialization
	void Start () {
	
	}
}

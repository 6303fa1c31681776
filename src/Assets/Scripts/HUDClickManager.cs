/*
 * Static flag clickOutsideUI, cleared by clickedMenu and set again by parouClickMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDClickManager : MonoBehaviour {

	#region Variaveis
	public static bool clickOutsideUI = true;
	#endregion
		
	public void clickedMenu () {
		clickOutsideUI = false;
	}
		
	public void parouClickMenu () {
		clickOutsideUI = true;
	}
}

/*
 * Each frame, checks whether at least one touch is on the screen.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update () 
	{
		if(Input.touchCount >= 1)
		{

		}
	}
}

/*
 * Shows random entries from a fixed list in txtTips, changing every 20 seconds while running.
 * MenuController starts it on the home panel and stops it on the others.
 */
using UnityEngine;
using UnityEngine.UI;


public class TextTips : MonoBehaviour 
{
	public Text txtTips;
	private string[] tips = new string[] {
        "You can buy Wonderful items at the shopping.",
        "Have you lost all your chips? Get more playing Lucky Wheels.",
        "You win prizes every time you tier rises.",
        "The shopping items are only garnish, but it makes your game more fun :).",
        "Like our Facebook page to win extra chips!."
	};

	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void StartInvoke()
	{
		InvokeRepeating("NewTip", 0,20);
	}

	public void StopInvoke()
	{
		CancelInvoke("NewTip");
	}
	
	private void NewTip()
	{
		// The integer Random.Range excludes its upper bound, so the index stays between 0 and
		// tips.Length - 1.
		txtTips.text = tips[Random.Range(0,tips.Length)];
	}
}

/*
 * Holds a shop item's name, description and price, read by ItemButton.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour {

	public string itemName;
	public string itemDescriptions;
	public int itemPrice;
}

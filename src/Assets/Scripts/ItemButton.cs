/*
 * Shop list entry that previews its item when clicked. Start selects it right away and shows
 * "USING" when its label equals the stored "tableitem" name. OnButtonClicked swaps the preview
 * under the shop's spawnPos for the prefab at idItem, shows its description, and sets the price
 * text from the PlayerPrefs value keyed by the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButton : MonoBehaviour {
	
	public Text txtName;
	MenuController menuController;
	ShoppingController shoppingController;
	[HideInInspector]
	public int idItem;
	void Start () {
		shoppingController = FindObjectOfType<ShoppingController>();
		menuController = FindObjectOfType<MenuController>();

		if(PlayerPrefs.GetString("tableitem") == txtName.text){
			OnButtonClicked();
			shoppingController.txtPrice.text = "USING";
		}
	}

    /// <summary>
    /// The first child of spawnPos is destroyed, so one must be present. A stored value of 0 shows
    /// the buy price and stores it as the shop price; 1 shows "USE".
    /// </summary>
    public void OnButtonClicked(){
        Destroy(shoppingController.spawnPos.transform.GetChild(0).gameObject);
        GameObject item = Instantiate<GameObject>(shoppingController.itens[idItem], Vector3.zero, Quaternion.identity);
        item.name = shoppingController.itens[idItem].name;
        item.transform.SetParent(shoppingController.spawnPos);
        item.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = shoppingController.spawnPos.localRotation;
        ItemInfo itemInfo = item.GetComponent<ItemInfo>();

        shoppingController.itemNameSelected = item.name;
        menuController.txtFootHelp.text = itemInfo.itemDescriptions;
        if (PlayerPrefs.GetInt(txtName.text) == 0){
            shoppingController.txtPrice.text = "BUY: " + itemInfo.itemPrice.ToString() + " CHIPS";
            shoppingController.price = itemInfo.itemPrice;
        }
        if (PlayerPrefs.GetInt(txtName.text) == 1){
            shoppingController.txtPrice.text = "USE";
        }
    }
}

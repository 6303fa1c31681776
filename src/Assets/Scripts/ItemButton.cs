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

    public void OnButtonClicked(){
        Destroy(shoppingController.spawnPos.transform.GetChild(0).gameObject);
        GameObject ss = Instantiate<GameObject>(shoppingController.itens[idItem], Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));
        ss.name = shoppingController.itens[idItem].name;
        ss.transform.SetParent(shoppingController.spawnPos);
        ss.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        ss.transform.localPosition = Vector3.zero;
        ss.transform.localRotation = shoppingController.spawnPos.localRotation;
        ItemInfo itemInfo = ss.GetComponent<ItemInfo>();

        shoppingController.itemNameSelected = ss.name;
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

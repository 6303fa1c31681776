using UnityEngine;
using DTTools;

using UnityEngine.UI;

/// <summary>
/// Controla a loja
/// </summary>
public class ShoppingController : MonoBehaviour 
{
	//Game Object
	MenuController menuController;
	
	//Informações da loja
	public GameObject[] itens;
	public GameObject buttonLayout;
	public RectTransform contentPos;
	public Transform spawnPos;
	public Text txtPrice;
	//Preço atual do item
	public int price;
	//Nome do item no Prefsn
	[HideInInspector]
	public string itemNameSelected;
	//Cria os itens na loja
	void Start()
	{
		menuController = FindObjectOfType<MenuController>();
		InsertItens();
	}
	
	//Compra o item da loja caso o usuário tenha moedas
	public void BuyItem()
	{
		Debug.Log(txtPrice.text);
        //Se o item não esta comprado
        if(PlayerPrefs.GetInt(itemNameSelected) == 0)
        {
            //Check se o player tem moedas o suficiente
            if(Billing.GetCurrencyAmount("money") >= price)
            {
                Billing.ExpendCurrencyAmount("money", price);//Expende o dinheiro

                PlayerPrefs.SetInt(itemNameSelected,1);//Compra
                txtPrice.text = "USE";
                menuController.LoadChips();//Atualiza o valor de chips
            }
            else
            {
                txtPrice.text = "YOU DON'T HAVE MONEY";
            }
        }
        else
        {
            // A bought item is used by storing its name as the table item.
            PlayerPrefs.SetString("tableitem",itemNameSelected);//Usa o item
            txtPrice.text = "USING";
        }
	}
	
	//Insere os itens na loja
	private void InsertItens()
	{
		// One button per entry in itens, and idItem is its index there.
		for(int i = 0; i < itens.Length; i++)
		{
			GameObject button = Instantiate(buttonLayout,contentPos.position,contentPos.rotation);
			
			button.transform.SetParent(contentPos);
			// SetParent keeps the world scale by default, so the local scale is reset to one under
			// the content.
			button.transform.localScale = Vector3.one;
			
			ItemButton itemButton = button.GetComponent<ItemButton>();
			itemButton.idItem = i;
			
			ItemInfo itemInfo = itens[i].GetComponent<ItemInfo>();
			
			itemButton.txtName.text = itemInfo.itemName;
		}
	}
}

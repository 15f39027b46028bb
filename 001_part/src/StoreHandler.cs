/*
 * Sells four gold packs through Google Play in-app billing and credits the gold to the StoreMenu
 * in the scene. A button calls BuyProduct with a pack index, which is remembered. The billing
 * callbacks, registered only while the component is enabled, then credit that pack's amount and
 * set the menu's state to "success" or "error".
 */
using UnityEngine;
using Prime31;

// the mobile builds' store: StoreMenu's gold packs bought through Google's in-app billing
public class StoreHandler : MonoBehaviour
{
	/// <summary>
	/// s_products and i_amounts are parallel arrays: the same index names a pack and its gold
	/// amount.
	/// </summary>
	private string[] s_products = new string[]{"gold_1500", "gold_5000", "gold_10000", "gold_25000"};
	private int[] i_amounts = new int[]{1500, 5000, 10000, 25000};
	private int i_product;

	void Start()
	{
		GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
	}

	void OnEnable()
	{
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
	}

	void OnDisable()
	{
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
	}

	void BtnBuyProduct01() { BuyProduct(0); }
	void BtnBuyProduct02() { BuyProduct(1); }
	void BtnBuyProduct03() { BuyProduct(2); }
	void BtnBuyProduct04() { BuyProduct(3); }

	void BuyProduct(int ai_product)
	{
		i_product = ai_product;
		GoogleIAB.purchaseProduct(s_products[ai_product]);
	}

	void PurchaseSucceeded(string as_product)
	{
		StoreMenu menu = (StoreMenu)FindObjectOfType(typeof(StoreMenu));
		// The amount comes from the index stored by the last BuyProduct call, not from the product
		// id the callback passes.
		menu.BuyedCoins(i_amounts[i_product]);
		menu.SetStoreState("success");
	}

	void PurchaseFailed(string as_error)
	{
		Debug.Log("Store -- " + as_error);
		((StoreMenu)FindObjectOfType(typeof(StoreMenu))).SetStoreState("error");
	}
}

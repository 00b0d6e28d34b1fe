using UnityEngine;

/// <summary>
/// Price labels of the shop page, one for each coin pack (product ids 3 to 6).
/// </summary>
public class ShopPageChangeText : MonoBehaviour
{
	public GUIText[] _PriceTexts;

	public void OnStartChangeTextForShop()
	{
		// Shows "BUY" when no price is saved under the pack's product id.
		for (int i = 0; i < _PriceTexts.Length; i++)
		{
			_PriceTexts[i].text = PlayerPrefs.GetString(AdsManager.Instance.productIds[i + 3].id.ToString(), "BUY");
		}
	}
}

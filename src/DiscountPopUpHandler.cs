/*
 * Runs a discount pop-up: enabling it staggers scale-in animations and fills both price labels
 * from saved strings, and the offer button buys product 7, then hides the pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiscountPopUpHandler : MonoBehaviour
{

    public Text BeforePrice;
    public Text OfferPrice;
    public GameObject[] anims;
    void Start()
    {
		
	}
    void OnEnable()
    {
        float time = 0;
        for (int i = 0; i < anims.Length; i++)
        {
            iTween.ScaleFrom(anims[i], iTween.Hash("scale", Vector3.zero, "time", 0.5, "delay", time, "easeType", iTween.EaseType.easeOutBack));
            // Each element starts 0.15 s after the previous one, so the third starts at 0.3 s.
            time += 0.15f;
        }
        // Shows "BUY" when no string is saved under that product id.
        BeforePrice.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[2].id.ToString(), "BUY");
        OfferPrice.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[7].id.ToString(), "BUY");
    }
    public void OnOfferClick()
    {
      
        Purchaser.Instance.BuyProductID(7);
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
  
}

// Stand-in for the billing service: every purchase answers unpaid and grants nothing.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance;

    void Awake()
    {
        Instance = this;
    }

    public void BuyProductID(int productIndex) => Debug.Log("Billing: product " + productIndex + " unpaid");
}

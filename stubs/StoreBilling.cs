// Stand-in for the app store's billing service: no store is reached and nothing is charged. Every
// purchase is answered as not paid; only a test's own call to PayNextPurchase makes the next one paid.
using UnityEngine;

public static class StoreBilling
{
    static bool connected;
    static bool paysNext;

    public static void Connect()
    {
        connected = true;
        Debug.Log("billing: connected");
    }

    public static void PayNextPurchase() { paysNext = true; }

    public static bool Purchase(string productId)
    {
        bool paid = connected && paysNext;
        paysNext = false;
        Debug.Log("billing: " + productId + (paid ? " paid" : " not paid"));
        return paid;
    }
}

// Stand-in for Prime31's Google billing plug-in (GoogleIAB, GoogleIABManager): no store here, so every purchase fails unpaid.
// Only a test's own call (debugSetPaid) makes purchases succeed.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo
{
    public string productId;
}

public static class GoogleIABManager
{
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;

    internal static void OnQueryInventory(string[] skus)
    {
        // The stub answers at once, with no owned purchases and one SkuInfo per requested SKU that
        // carries only its id, whereas the real plug-in answers later with the store's data.
        List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
        foreach (string sku in skus)
        {
            skuInfos.Add(new GoogleSkuInfo { productId = sku });
        }
        if (queryInventorySucceededEvent != null)
        {
            queryInventorySucceededEvent(new List<GooglePurchase>(), skuInfos);
        }
    }

    internal static void OnPurchase(string sku, bool isPaid)
    {
        if (isPaid && purchaseSucceededEvent != null)
        {
            purchaseSucceededEvent(new GooglePurchase { productId = sku });
        }
        else if (!isPaid && purchaseFailedEvent != null)
        {
            purchaseFailedEvent("Google billing: " + sku + " not paid");
        }
    }
}

public static class GoogleIAB
{
    private static bool isPaid;

    public static void queryInventory(string[] skus)
    {
        GoogleIABManager.OnQueryInventory(skus);
    }

    public static void purchaseProduct(string sku)
    {
        GoogleIABManager.OnPurchase(sku, isPaid);
    }

    // tests only
    public static void debugSetPaid(bool paid)
    {
        isPaid = paid;
    }
}

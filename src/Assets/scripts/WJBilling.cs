/*
 * Handles the in-app purchase callbacks and keeps its object across scene loads. While enabled it
 * subscribes to three GoogleIABManager events, and it unsubscribes when disabled. A successful
 * inventory query buys WJSystem.ProductId, a successful purchase credits WJSystem.BuyId through
 * Managers.BuyMoneySuccess, and a failure is only logged.
 */
using UnityEngine;
using System.Collections.Generic;

//Google内购的回调: 查询到商品后购买, 购买成功后发放
public class WJBilling : MonoBehaviour
{
    private void Awake()
    {
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    private void OnEnable()
    {
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
    }

    private void OnDisable()
    {
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
    }

    //查询到商品后购买
    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        GoogleIAB.purchaseProduct(WJSystem.ProductId);
    }

    //购买成功
    private void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Managers.Self.BuyMoneySuccess(WJSystem.BuyId);
    }

    //购买失败
    private void purchaseFailedEvent(string error)
    {
        Debug.LogWarning("purchaseFailedEvent | Error : " + error);
    }
}

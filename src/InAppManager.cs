/*
 * Wraps the purchase plugin: Start subscribes to its purchase-finished callback and then
 * initializes it. Successful purchases and Android restores are reported through
 * PurchaseSuccsessEvent with the product id.
 */
using UnityEngine;

public class InAppManager : MonoBehaviour
{
    public event PurchaseSuccsessHandler PurchaseSuccsessEvent;

    public bool IsReady { get { return UM_InAppPurchaseManager.Instance.IsPurchasingAvailable; } }
    void Start()
    {
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Instance.Init();
    }

    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult obj)
    {
        if (obj.isSuccess)
        {
            NotifySuccessfullPurchase(obj.product.id);
        }
    }

    /// <summary>
    /// Does nothing and reports nothing when purchasing is unavailable.
    /// </summary>
    public void BuyProduct(string productId)
    {
        if (IsReady)
        {
            UM_InAppPurchaseManager.Instance.Purchase(productId);
        }
    }

    public void Restore()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android only the single id "inapp.noads" is checked, and the event is raised
            // directly.
            if (UM_InAppPurchaseManager.Instance.IsProductPurchased("inapp.noads"))
            {
                NotifySuccessfullPurchase("inapp.noads");
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        { 
            UM_InAppPurchaseManager.Instance.RestorePurchases();
        }
    }


    private void NotifySuccessfullPurchase(string productId)
    {
        if (PurchaseSuccsessEvent != null)
        {
            PurchaseSuccsessEvent(productId);
        }
    }
}

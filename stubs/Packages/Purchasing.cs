// Stand-in for the Unity IAP package (UnityEngine.Purchasing): an IAPButton buys its product when
// its Button is clicked, and the store always answers unpaid, so onPurchaseFailed fires. Nothing
// here ever completes a purchase.
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined }

    public sealed class Product
    {
        internal Product() { }
    }

    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();
        public UnityEvent<Product, PurchaseFailureReason> onPurchaseFailed = new UnityEvent<Product, PurchaseFailureReason>();

        void Start() => GetComponent<Button>().onClick.AddListener(Purchase);

        void Purchase()
        {
            Driver.Record("purchase " + productId + " declined: unpaid");
            onPurchaseFailed.Invoke(new Product(), PurchaseFailureReason.PaymentDeclined);
        }
    }
}

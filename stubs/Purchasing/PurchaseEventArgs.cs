// Stand-in for Unity IAP: UnityEngine.Purchasing.PurchaseEventArgs.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }
}

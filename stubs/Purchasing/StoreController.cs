// Stand-in for Unity IAP's store: every purchase is declined. Only a test's own call may make it
// pay, and then the listener gets the product with a receipt, which the validator refuses.
namespace UnityEngine.Purchasing
{
    class StoreController : IStoreController, IExtensionProvider
    {
        internal static bool paysForTests;
        readonly IStoreListener listener;

        public ProductCollection products { get; private set; }

        public StoreController(IStoreListener listener)
        {
            this.listener = listener;
            products = new ProductCollection();
        }

        public void InitiatePurchase(Product product)
        {
            if (!paysForTests)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.receipt = "{\"Store\":\"stand-in\",\"Payload\":\"" + product.definition.id + "\"}";
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : class { return null; }
    }
}

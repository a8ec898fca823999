// Stand-in for Unity IAP: UnityEngine.Purchasing.UnityPurchasing. The store here answers unpaid.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener);
            foreach (ProductDefinition d in builder.products) controller.products.all.Add(new Product(d));
            listener.OnInitialized(controller, controller);
        }
    }
}

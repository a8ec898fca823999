// Stand-in for Unity IAP: UnityEngine.Purchasing.StandardPurchasingModule.
namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }
}

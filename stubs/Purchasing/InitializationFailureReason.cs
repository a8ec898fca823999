// Stand-in for Unity IAP: UnityEngine.Purchasing.InitializationFailureReason.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason { PurchasingUnavailable }
}

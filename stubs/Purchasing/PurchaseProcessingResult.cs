// Stand-in for Unity IAP: UnityEngine.Purchasing.PurchaseProcessingResult.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult { Complete }
}

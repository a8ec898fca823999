// Stand-in for Unity IAP: UnityEngine.Purchasing.Security.IPurchaseReceipt.
namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
    }
}

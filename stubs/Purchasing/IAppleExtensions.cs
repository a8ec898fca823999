// Stand-in for Unity IAP: UnityEngine.Purchasing.IAppleExtensions. There is no Apple store here.
using System;

namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }
}

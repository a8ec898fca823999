// Stand-in for Unity IAP: UnityEngine.Purchasing.Security.IAPSecurityException.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }
}

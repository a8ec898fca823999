// Stand-in for Unity IAP: UnityEngine.Purchasing.Security.CrossPlatformValidator. There are no
// store keys here, so every receipt is refused.
namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("Receipt refused: no store key is available");
        }
    }
}

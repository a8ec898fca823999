// Stand-in for Unity IAP's generated UnityEngine.Purchasing.Security.AppleTangle: no key data.
namespace UnityEngine.Purchasing.Security
{
    public static class AppleTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }
}

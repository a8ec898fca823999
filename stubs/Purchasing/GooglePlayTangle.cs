// Stand-in for Unity IAP's generated UnityEngine.Purchasing.Security.GooglePlayTangle: no key data.
namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        public static byte[] Data() { return new byte[0]; }
    }
}

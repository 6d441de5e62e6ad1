// Stand-in for the Unity engine: Unity IAP's CrossPlatformValidator. There is no store to vouch for a
// receipt, so validation always refuses: Validate throws IAPSecurityException for every receipt.
namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
            : this(googlePublicKey, appleRootCert, appBundleId, appBundleId) { }

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string googleBundleId, string appleBundleId) { }

        /// <summary>Always throws: the stand-in refuses every receipt.</summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new InvalidSignatureException("Receipt validation refused: the stand-in store signs no receipts");
        }
    }
}

// Stand-in for the Unity engine: Unity IAP's receipt validation failures.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public class InvalidSignatureException : IAPSecurityException
    {
        public InvalidSignatureException(string message) : base(message) { }
    }
}

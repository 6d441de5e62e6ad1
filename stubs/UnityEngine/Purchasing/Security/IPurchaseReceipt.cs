// Stand-in for the Unity engine: Unity IAP's IPurchaseReceipt (a validated receipt's contents).
using System;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string transactionID { get; }
        string productID { get; }
        DateTime purchaseDate { get; }
    }
}

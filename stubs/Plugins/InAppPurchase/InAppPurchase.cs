// Stand-in for the InAppPurchase store plugin (namespace InAppPurchase): the manager callbacks a
// store provider reports to (IInAppManager), their delegates, and the values they carry.
namespace InAppPurchase {
    public enum PurchaseResult { Success, Cancelled }
    public enum ReceiptStatus { Valid, Invalid }
    public enum RestoreFinishedResult { }
    public enum IsIAPConsumableValue { IAPConsumable, IAPNotConsumable, IAPUnknown }

    /// <summary>What the store answers for one product id.</summary>
    public struct ProductRequestResultInfo {
        public string productId;
        public string localizedPrice;
    }

    /// <summary>The verdict of the purchase validation server on one receipt.</summary>
    public interface IPurchaseValidationResult {
        ReceiptStatus receiptStatus { get; }
        string purchaseToken { get; }
    }

    /// <summary>Implemented by the game; the providers report every store event here.</summary>
    public interface IInAppManager {
        void InitFinishedCallback(bool success);
        void ProductInfoRequestCallback(bool success, ProductRequestResultInfo[] productInfo);
        void PurchaseRequestCallback(string productId, string transactionId, string transactionIdBase64, string cookie, PurchaseResult result, IPurchaseValidationResult validationResult);
        void ItemRestoredCallback(string productId, string transactionId, string cookie, IPurchaseValidationResult validationResult);
        void RestoreRequestFinishedCallback(RestoreFinishedResult result);
        void ItemRefundedCallback(string productid, string transactionid, string cookie, IPurchaseValidationResult validationResult);
        IsIAPConsumableValue IsProductConsumable(string productID);
        string getInAppAPIKey();
    }

    public delegate void InitDelegate(bool success);
    public delegate void ProductInfoRequestDelegate(bool success, ProductRequestResultInfo[] productInfo);
    public delegate void PurchaseDelegate(string productId, string transactionId, string transactionIdBase64, string cookie, PurchaseResult result, IPurchaseValidationResult validationResult);
    public delegate void ItemRestoredDelegate(string productId, string transactionId, string cookie, IPurchaseValidationResult validationResult);
}

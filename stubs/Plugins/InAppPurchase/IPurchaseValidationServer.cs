// Stand-in for InAppPurchase.IPurchaseValidationServer (InAppPurchase store plugin): the receipt
// check a provider is given at Init; the game's backend client implements it.
using System;

namespace InAppPurchase {
    public interface IPurchaseValidationServer {
        void ValidateTransaction(string productId, string receipt, Action<IPurchaseValidationResult> callback);
    }
}

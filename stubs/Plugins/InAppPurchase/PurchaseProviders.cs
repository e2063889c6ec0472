// Stand-in for the store providers of the InAppPurchase plugin (namespace InAppPurchase.Internal):
// on this host every store answers at once. Init succeeds; product info comes back for each id
// asked, with a price string made from the id; every purchase comes back cancelled (not paid),
// unless a test sets PayForTests, which no game code nor start option does.
using System;
using System.Linq;
using System.Text;

namespace InAppPurchase.Internal {
    public interface IPurchaseProvider {
        void Init(IInAppManager manager, IPurchaseValidationServer validationServer);
        void RequestProductInfo(string[] productIds);
        void StartPurchase(string productId);
        void FinishPurchase(string productId, string transactionId);
    }

    public abstract class HeadlessPurchaseProvider : IPurchaseProvider {
        /// <summary>Set only by a test: purchases are then paid, with a transaction id and receipt.</summary>
        public static bool PayForTests;

        static int _transactions;
        readonly string _store;
        IInAppManager _manager;
        IPurchaseValidationServer _validationServer;

        protected HeadlessPurchaseProvider(string store) { _store = store; }

        public void Init(IInAppManager manager, IPurchaseValidationServer validationServer) {
            _manager = manager;
            _validationServer = validationServer;
            manager.InitFinishedCallback(true);
        }

        public void RequestProductInfo(string[] productIds) {
            var infos = (productIds ?? new string[0]).Select(id => new ProductRequestResultInfo { productId = id, localizedPrice = PriceOf(id) }).ToArray();
            _manager?.ProductInfoRequestCallback(true, infos);
        }

        public void StartPurchase(string productId) {
            if (_manager == null) return;
            string transactionId = _store + "-" + ++_transactions;
            if (!PayForTests) {
                _manager.PurchaseRequestCallback(productId, transactionId, null, null, PurchaseResult.Cancelled, null);
                return;
            }
            string receipt = Convert.ToBase64String(Encoding.UTF8.GetBytes(transactionId));
            IInAppManager manager = _manager;
            if (_validationServer == null) manager.PurchaseRequestCallback(productId, transactionId, receipt, null, PurchaseResult.Success, null);
            else _validationServer.ValidateTransaction(productId, receipt, result => manager.PurchaseRequestCallback(productId, transactionId, receipt, null, PurchaseResult.Success, result));
        }

        /// <summary>The store forgets the transaction; nothing is kept.</summary>
        public void FinishPurchase(string productId, string transactionId) { }

        /// <summary>A price tier from $0.99 to $9.99, chosen by the characters of the id.</summary>
        static string PriceOf(string productId) {
            int sum = (productId ?? "").Sum(c => (int)c);
            return "$" + (sum % 10) + ".99";
        }
    }

    public sealed class EditorPurchaseProvider : HeadlessPurchaseProvider { public EditorPurchaseProvider() : base("editor") { } }
    public sealed class AndroidPurchaseProvider : HeadlessPurchaseProvider { public AndroidPurchaseProvider() : base("android") { } }
    public sealed class IOSPurchaseProvider : HeadlessPurchaseProvider { public IOSPurchaseProvider() : base("ios") { } }
    public sealed class WP8PurchaseProvider : HeadlessPurchaseProvider { public WP8PurchaseProvider() : base("wp8") { } }
}

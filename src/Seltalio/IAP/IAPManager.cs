using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using InAppPurchase;
using InAppPurchase.Internal;
using Seltalio.Common.Backend.PurchaseValidation;
using Seltalio.Plugins.DeviceUtility;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Seltalio.IAP
{
    /// <summary>
    /// The manager is the only way IAP shoud be used. The manager listens to callbacks from
    /// games and extensions and redirects them to the people who need the information.
    /// Usage: Set an instance of the <see cref="GameData"/> class with SetGameData and
    /// an instance of <see cref="IServerAdapter"/> with SetServerAdapter.
    /// The manager will fetch products when Seltalio.IAP.IAPManager.FetchProducts(System.Action'2[InAppPurchase.DownloadResult,Seltalio.IAP.ShopProducts])
    /// is called and is ready for use when the callback is done.
    /// 
    /// The game is free to ignore callbacks from InApp.
    /// </summary>

    public sealed class IAPManager : IInAppManager
    {
        #region Private
        private InitDelegate OnInitialize = null;
        private ProductInfoRequestDelegate OnReceivedProductInfo = null;
        private PurchaseDelegate OnPurchaseAction = null;
        private ItemRestoredDelegate OnRestoreAction = null;

        IServerAdapter _serverAdapter = new DefaultServer();
        GameData _gamedata = new GameData();
        Dictionary<string, Purchase> unfinishedPurchases = new Dictionary<string, Purchase>();
        IPurchaseValidationServer _validationServer = new SimulatedPurchaseValidationServer();

        // Our provider is for internal use only.
        IPurchaseProvider _provider = new EditorPurchaseProvider();

        #endregion

        // Other
        List<Product> tempProducts = new List<Product>();
        DateTime LastRefresh = DateTime.MinValue;

        #region Public Properties

        public ShopProducts Products { get; private set;}

        public IList<Purchase> UnfinishedPurchases
        {
            // Returns a copy; changing the list does not change the manager's records.
            get { return unfinishedPurchases.Values.ToList(); }
        }

        public bool SandBox 
        {
            // Only a real PurchaseValidationServer has a sandbox flag; with the simulated server
            // this reads false and ignores writes.
            get { return _validationServer is PurchaseValidationServer ? (_validationServer as PurchaseValidationServer).debug : false; }
            set { if (_validationServer is PurchaseValidationServer) (_validationServer as PurchaseValidationServer).debug = value; } 
        }

        public IAPManager() 
        {
            Products = new ShopProducts();
        }

        #endregion

        // Public Functions

        #region InAppProvider

        /// <summary>
        /// Sets up the manager and initializes the supporting store.
        /// The callback will be fired when done or if the initialization fails.
        /// 
        /// This must be called before any calls to FetchProducts or Purchase.
        /// The usual place to call this is in Start().
        /// </summary>
        /// <param name="callback"></param>

        public void InitializeProvider(Action callback)
        {   
            // Clears itself so the init callback fires at most once; the success flag is not
            // passed on.
            OnInitialize = (state) =>
            {
                OnInitialize = null;
                callback.SafeInvoke();
            };

           // In the editor or when offline, the simulated validation server and editor provider
           // stay in use. Platforms not listed below also keep the editor provider.
           if(Application.isEditor == false && Globals.serverState != Globals.ServerState.OFFLINE)
            {
                _validationServer = new PurchaseValidationServer(new Uri(Globals.serverSettings.PURCHASE_VALIDATION_URL_DEFAULT));

                // Every server state other than LIVE and STAGING validates in sandbox mode.
                if(Globals.serverState != Globals.ServerState.LIVE && Globals.serverState != Globals.ServerState.STAGING)
                {
                    SandBox = true;
                }

            switch(Application.platform)
                {
                    case RuntimePlatform.IPhonePlayer:
                    {
                        _provider = new IOSPurchaseProvider();
                        break;
                    }

                    case RuntimePlatform.Android:
                    {
                        _provider = new AndroidPurchaseProvider();
                        break;
                    }
                    case RuntimePlatform.WP8Player:
                    {
                        _provider = new WP8PurchaseProvider();
                        break;
                    }
                }
            }
           
           // The store reports back through this manager's callbacks, so the provider must be
           // chosen before Init.
           _provider.Init(this, _validationServer);
        }

        /// <summary>
        /// Fetches the products for this application. 
        /// The shop and GameData must be initialized before you use this method.
        /// 
        /// If the timer is on cooldown and you haven't forced the manager to update, then the products it fetched last will be used instead.
        /// </summary>
        /// <param name="callback"></param>
        
        public void FetchProducts(Action<DownloadResult, ShopProducts> callback, bool bypassTimer = false)
        {
            // LastRefresh holds the earliest time of the next refresh, not the time of the last
            // one. MinValue makes the first call always fetch.
            if (bypassTimer || LastRefresh < DateTime.Now)
            {
                tempProducts = new List<Product>();
                var productResultInfo = new List<ProductRequestResultInfo>();
                
                ActionQueue actionQueue = new ActionQueue();

                // Then fetch what the server give us about it
                actionQueue.AddAction((ContinueAction) =>
                {
                    _serverAdapter.RequestIAPProducts(DeviceUtility.GetDeviceIdentifier(), (result, products) =>
                    {
                        if (result == DownloadResult.Success)
                        {
                            tempProducts = products;
                            ContinueAction();
                        }
                        else
                        {
                            // ContinueAction is not called on this path; the caller gets the
                            // Products held from before.
                            callback.SafeInvoke(result, Products);
                        }
                    });
                });

                // Check prices again directly from store
                actionQueue.AddAction((ContinueAction) =>
                {
                    ProductInfoRequestDelegate requestAction = null;
                    // Declared as null first so the lambda can unsubscribe itself; it handles
                    // exactly one product info reply.
                    requestAction = (success, productInfo) =>
                    {
                        OnReceivedProductInfo -= requestAction;
                        productResultInfo = productInfo.ToList();
                        ContinueAction();
                    };

                    OnReceivedProductInfo += requestAction;
                    _provider.RequestProductInfo(tempProducts.Select(p => p.iapIdentifier).ToArray());
                });

                // Create shopobject to send back 
                actionQueue.RunSequentially(() =>
                {
                    List<Product> p = new List<Product>(productResultInfo.Count);

                    // Only products that both the game server listed and the store returned info
                    // for are kept, in the store's order.
                    foreach (var pInfo in productResultInfo)
                    {
                        Product item = tempProducts.Find(p2 => p2.iapIdentifier == pInfo.productId);
                        if (item != null)
                        {
                            item.localizedPrice = pInfo.localizedPrice;
                            p.Add(item);
                        }
                    }
               
                    Products = _gamedata.ConvertShopProducts(p, productResultInfo);
                    // With iapManagerTimeUntilNextRefresh at 300, calls within the next five
                    // minutes get the cached Products unless bypassTimer is set.
                    LastRefresh = DateTime.Now.AddSeconds(OnlineSettingsValues.instance.onlineSettings.data.iapManagerTimeUntilNextRefresh);
                    
                    callback.SafeInvoke(DownloadResult.Success, Products);
                });
            }
            else
            {
                callback.SafeInvoke(DownloadResult.Success, Products);
            }
        }
       
        /// <summary>
        /// Sets the GameData object. The manager needs this to do basic things.
        /// </summary>
        /// <param name="gameData"></param>

        public void SetGameData(GameData gameData)
        {
            _gamedata = gameData;
        }

        /// <summary>
        /// Sets the server adapter.
        /// </summary>
        /// <param name="serverAdapter"></param>

        public void SetServerAdapter(IServerAdapter serverAdapter)
        {
            _serverAdapter = serverAdapter;
        }

        /// <summary>
        /// Tells the manager to go through the purchase cycle for the item.
        /// </summary>
        /// <param name="shopitem">The product to buy</param>
        /// <param name="purchaseCompleted">Callback when the process is done or failed</param>

        public void Purchase(ShopProducts.IShopProduct shopitem, Action<DownloadResult, LocalPlayer> purchaseCompleted)
        {
            // Only one purchase runs at a time. While any transaction is still unfinished, the
            // requested item is not bought; the pending ones are paid out instead and
            // purchaseCompleted reports their result.
            if (unfinishedPurchases.Count == 0)
            {
                PurchaseDelegate purchaseSingle = null;
                ItemRestoredDelegate restoreSingle = null;
                
                // Both handlers are cleared first, so a later purchase or restore callback cannot
                // pay this item out a second time.
                purchaseSingle = (productId, transactionId, transactionIdBase64, cookie, result, validationResult) =>
                {
                    OnPurchaseAction = null;
                    OnRestoreAction = null;
          
                    if (result == PurchaseResult.Success)
                    {
                        PayoutPurchase(AddUnfinishedPurchase(shopitem.ProductId, shopitem.Token, transactionId, transactionIdBase64), validationResult != null ? validationResult.purchaseToken : null, purchaseCompleted);
                    }
                    else
                    {
                        // Code -1 marks a purchase the store did not complete.
                        var dlResult = new DownloadResult(DownloadResult.Failure) { ErrorCode = -1 };
                        
                        purchaseCompleted.SafeInvoke(dlResult, null);
                    }
                };

                restoreSingle = (productId, transactionId, cookie, validationResult) =>
                { 
                    OnPurchaseAction = null;
                    OnRestoreAction = null;

                    // Restores carry no base64 transaction id, so the receipt is built from the
                    // UTF-8 bytes of transactionId in base64; for example "abc" becomes "YWJj".
                    PayoutPurchase(AddUnfinishedPurchase(shopitem.ProductId, shopitem.Token, transactionId, Convert.ToBase64String(Encoding.UTF8.GetBytes(transactionId))), validationResult != null ? validationResult.purchaseToken : null, purchaseCompleted);
                };

                OnPurchaseAction = purchaseSingle;
                OnRestoreAction = restoreSingle;
                
                _provider.StartPurchase(shopitem.ProductId);
            }
            else
            {
                // This shouldn't go here, but we want to make sure that all unfinished purchases are done.
                ResolveUnfinishedPurchases(purchaseCompleted);
            }
        }

        public string getInAppAPIKey()
        {
            return Application.platform == RuntimePlatform.Android ? "YOUR_GOOGLE_PLAY_LICENSE_KEY" : string.Empty;

        }

        /// <summary>
        /// Reads the server product list from the last fetch, so it returns Unknown before a fetch
        /// has succeeded and while a new one is running.
        /// </summary>
        public IsIAPConsumableValue IsProductConsumable(string productID)
        {
            Product p = tempProducts.Find(x => x.iapIdentifier == productID);
            if (p != null)
            {
                return p.isConsumable ? IsIAPConsumableValue.IAPConsumable : IsIAPConsumableValue.IAPNotConsumable;
            }
            return IsIAPConsumableValue.IAPUnknown;
        }


        public void ProductInfoRequestCallback(bool success, ProductRequestResultInfo[] productInfo)
        {
            Log("ProductInfoRequestCallback");
            if (OnReceivedProductInfo != null)
            {
                OnReceivedProductInfo(success, productInfo);
            }
        }

       public void ItemRestoredCallback(string productId, string transactionId, string cookie, IPurchaseValidationResult validationResult)
       {
           if (OnRestoreAction != null)
           {
               // The handler clears both delegates itself; clearing them again here also covers a
               // handler that does not.
               OnRestoreAction(productId, transactionId, cookie, validationResult);
               OnPurchaseAction = null;
               OnRestoreAction = null;
           }
       }

        /// <summary>
        /// Callback from InApp
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="transactionId"></param>
        /// <param name="transactionIdBase64"></param>
        /// <param name="cookie"></param>
        /// <param name="result"></param>
        /// <param name="validationResult"></param>
        public void PurchaseRequestCallback(string productId, string transactionId, string transactionIdBase64, string cookie, PurchaseResult result, IPurchaseValidationResult validationResult)
        {
            Log("PurchaseRequestCallback: " + productId + " " + transactionId + " " + result);

            // Every store callback records the transaction as unfinished before anything else,
            // keyed by transactionId, so it stays until FinishPurchase. The token is null here;
            // PayoutPurchase fills it in from Products by product id.
            Purchase purchase = AddUnfinishedPurchase(productId, null, transactionId, transactionIdBase64);

            // A failed result without a valid receipt is finished with the store at once, so the
            // store stops redelivering it. Successful results stay unfinished until the payout has
            // run.
            if ((validationResult == null || (validationResult.receiptStatus != ReceiptStatus.Valid)) && result != PurchaseResult.Success)
            {
                // Consumable items comes with a valid receipt, a non valid one is in fact already payed for.
                FinishPurchase(purchase);
            }

            // OnPurchaseAction is null when the store delivers a transaction that no Purchase call
            // here is waiting for, such as one interrupted earlier. It then stays in
            // unfinishedPurchases for ResolveUnfinishedPurchases.
            if (OnPurchaseAction != null)
            {
                OnPurchaseAction(productId, transactionId, transactionIdBase64, cookie, result, validationResult);
                OnPurchaseAction = null;
                OnRestoreAction = null;
            }
        }

        /// <summary>
        /// Callback from InApp
        /// </summary>
        /// <param name="success"></param>
        public void InitFinishedCallback(bool success)
        {
            if (OnInitialize != null)
            {
                OnInitialize(success);
            }
        }

        #endregion

        #region UnfinishedPurchases

        /// <summary>
        /// Resolves the unfinished purchases.
        /// Because our backservers have more important information than the store, a check against the store is not doable here.
        /// The solution is to fetch the products first and then process the purchases.
        /// </summary>
        /// <param name="purchaseCompleted"></param>
        public void ResolveUnfinishedPurchases(Action<DownloadResult, LocalPlayer> purchaseCompleted)
        {
            ActionQueue actionQueue = new ActionQueue();
            LocalPlayer localPlayer = new LocalPlayer();
            // The result starts as Failure with code -2 and becomes Success if any single payout
            // succeeds. With no unfinished purchases it stays Failure.
            DownloadResult dlresult = new DownloadResult(DownloadResult.Failure) { ErrorCode = -2 };

            // All unfinished purchases should be sent to the games purchase validation server, we do need a fetch all products first though
            if (unfinishedPurchases.Count > 0)
            {
                actionQueue.AddAction((ContinueAction) =>
                {
                    // bypassTimer is true so the product tokens are fresh before payout.
                    FetchProducts((result, products) =>
                    {                           
                        if (result == DownloadResult.Success)
                        {
                            ContinueAction();
                        }
                        else
                        {
                            purchaseCompleted.SafeInvoke(DownloadResult.Failure, localPlayer);
                        }
                    }, true);

                });
            }

            // Send all unfinished purchases to the game server.
            foreach(var keyValuePair in unfinishedPurchases)
            {
                // Copied to a local so each queued action captures its own purchase.
                Purchase item = keyValuePair.Value;

                actionQueue.AddAction((ContinueAction) =>
                {                      
                    PayoutPurchase(item, null, (result, player) =>
                    {
                        if (result == DownloadResult.Success)
                        {
                            dlresult = result;
                            // Players from all successful payouts are combined with +.
                            localPlayer = player + localPlayer;
                        }                          
                        ContinueAction();
                    });
                  
                });
            }

            actionQueue.RunSequentially(() =>
            {                
                purchaseCompleted.SafeInvoke(dlresult, localPlayer);
            });
        }
        #endregion

        #region private stuff
        private void PayoutPurchase(Purchase purchase, string purchaseToken, Action<DownloadResult, LocalPlayer> purchaseCompleted)
        {
            ActionQueue actionQueue = new ActionQueue();

            LocalPlayer player = null;
            var serverResult = new DownloadResult(DownloadResult.Success);
            Debug.Log ("aaa1 PurchasePayout");
            // Again, a shop might not be initialized. Mainly for reward issued purchases.
            ShopProducts.IShopProduct product = Products.AllItems.Find(x => x.ProductId == purchase.ProductId);

            // Purchases recorded from store callbacks have no token; it is taken from the loaded
            // product, and the entry for the same transaction is replaced.
            if (string.IsNullOrEmpty(purchase.storeItemManagerToken) && product != null)
            {
                purchase = AddUnfinishedPurchase(purchase.ProductId, product.Token, purchase.transactionIdentifier, purchase.receipt);
            }

            // But if we don't have a token, and Products.Count is 0 is means we haven't done Getproducts() yet. Store will send this as an unfinished purchase every time until shop is up.
            if (!string.IsNullOrEmpty(purchase.storeItemManagerToken) || product != null || Products.AllItems.Count <= 0)
            {               
                // If we don't have a purchase token we need to validate the transaction first to get the purchase token. This can be set from callback.                                                  
                if (string.IsNullOrEmpty(purchaseToken))
                {
                    // This branch runs when the purchase has a token, its product is known, or no
                    // products are loaded yet. Without a purchase token the receipt is validated
                    // first to get one; if validation returns null, ValidateIAP is still called
                    // without it.
                    actionQueue.AddAction((ContinueAction) =>
                    {
                        this._validationServer.ValidateTransaction(purchase.ProductId, purchase.receipt, (validationResult) =>
                        {
                            if (validationResult != null)
                            {
                                purchaseToken = validationResult.purchaseToken;
                            }

                            ContinueAction();
                        });
                    });
                }

                actionQueue.AddAction((ContinueAction) =>
                {
                    _serverAdapter.ValidateIAP(purchaseToken, purchase.storeItemManagerToken, (result, localPlayer) =>
                    {                        
                        // The transaction is finished with the store whatever the server result,
                        // so it leaves unfinishedPurchases either way.
                        FinishPurchase(purchase);

                        if (result == DownloadResult.Success)
                        {
                            if (product != null)
                            {
                                GameEvents.LogInAppPurchaseEvent(product);
                                // Shop rewards are added only when the product is known locally.
                                localPlayer.Rewards[Rewards.RewardsListType.InApp] += AddShopRewards(product);
                            }

                            player = localPlayer;
                        }
                        else
                        {
                            serverResult = result;
                        }
                        Debug.Log ("aaa2 PurchasePayout Inner");
                        ContinueAction();  
                    });
                });
				actionQueue.RunSequentially(() =>
                {
                    purchaseCompleted.SafeInvoke(serverResult, player);
                });  
            }
            else
            {
                // The product id is not a part of this game, finish it immedietly
                FinishPurchase(purchase);

                // We trick the game into believing the server validated this purchase to avoid unrecoverable situations.
                serverResult = new DownloadResult(DownloadResult.Success){ ErrorCode = -1 };
                // A product this game does not know is finished and reported as Success with code
                // -1 and a null player, so callers must accept a null LocalPlayer.
                purchaseCompleted.SafeInvoke(serverResult, null);
            }
        }

        private RewardBranch AddShopRewards(ShopProducts.IShopProduct shopitem)
        {
            RewardBranch temp = new RewardBranch();
            
            // Only currency packs produce rewards; other product types give an empty branch.
            if (shopitem is ShopProducts.CurrencyPack)
            {
                ShopProducts.CurrencyPack currencyItem = (ShopProducts.CurrencyPack)shopitem;
                
                foreach (KeyValuePair<GameCurrencyConstants, CurrencyRewardItem> pair in currencyItem.currencyRewards)
                {
                    temp.Add(new CurrencyRewardItem() { type = pair.Key, Amount = pair.Value.Amount });
                }
            }

            return temp;
        }

        private Purchase AddUnfinishedPurchase(string ProductId, string storeItemManagerToken, string transactionIdentifier, string receipt)
        {
            Purchase purchase = new Purchase();
            purchase.ProductId = ProductId;
            purchase.transactionIdentifier = transactionIdentifier;
            purchase.storeItemManagerToken = storeItemManagerToken;
            purchase.receipt = receipt;


            // One entry per transactionIdentifier; a repeat replaces the earlier one, so the
            // latest data wins. A null transactionIdentifier throws ArgumentNullException.
            if (!unfinishedPurchases.ContainsKey(purchase.transactionIdentifier))
            {
                unfinishedPurchases.Add(purchase.transactionIdentifier, purchase);
            }
            else 
            {
                unfinishedPurchases[purchase.transactionIdentifier] = purchase;
            }

            return purchase;
        }

        private void FinishPurchase(Purchase purchase)
        {
            // Removing an unknown transaction does nothing, but the store finish call still runs.
            unfinishedPurchases.Remove(purchase.transactionIdentifier);

            _provider.FinishPurchase(purchase.ProductId, purchase.transactionIdentifier);
		}
        #endregion

        public void ClearSaved()
        {
            // Only drops the local record; no store transaction is finished here.
            unfinishedPurchases = new Dictionary<string, Purchase>();
        }

         #region StoreImplementationCallbacks
        public void RestoreRequestFinishedCallback(RestoreFinishedResult result) 
        {
            LogError("Unhandled callback: RestoreRequestFinishedCallback");
        }
        public void ItemRefundedCallback(string productid, string transactionid, string cookie, IPurchaseValidationResult validationResult)
        {
            LogError("Unhandled callback: ItemRefundedCallback");
        }     
        #endregion

        #region Debug
        private static void LogError(string message)
        {
            Debug.LogError("[IAPManager] " + message);
        }

        /// <summary>
        /// Calls to Log, including building their arguments, are compiled out unless IAP_DEBUG_LOGS
        /// is defined.
        /// </summary>
        [Conditional("IAP_DEBUG_LOGS")]
        private static void Log(string message)
        {
            Debug.Log("[IAPManager] " + message);
        }
        #endregion
    }
}

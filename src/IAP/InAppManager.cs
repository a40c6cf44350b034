/*
 * Sells in-game goods through Unity Purchasing. Start registers every product with the builder
 * once, keyed by a general ID and mapped to one store-specific ID that is used for both Apple and
 * Google Play. The asynchronous reply arrives in OnInitialized, which fills the two static store
 * references that every later call checks. BuyProductID starts a purchase after a two-second
 * repeat-click guard kept in PlayerPrefs. ProcessPurchase grants the goods for the bought ID and
 * reports a number to DelegatesManager. Restoring is driven explicitly only on Apple platforms,
 * and restored items also come back through ProcessPurchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace IAP
{
    public class InAppManager : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Static, so the connection outlives this component and is shared by every instance; Start
        /// on a later instance sees it set and skips initializing.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        // Product identifiers for all products capable of being purchased: 
        // "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
        // counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
        // also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

        // General product identifiers for the consumable and non-consumable products.
        // Use these handles in the code to reference which product to purchase. Also use these values 
        // when defining the Product Identifiers on the store.
        public const string pMoney5000 = "pur_money_5000";
        /// <summary>
        /// Each AtSite constant is the store-side ID for the general ID above it;
        /// InitializePurchasing maps the same value to both the Apple and the Google Play store.
        /// </summary>
        public const string pMoney5000AtSite = "pur_money_5000_slow";
        public const string pMoney25000 = "pur_money_25000";
        public const string pMoney25000AtSite = "pur_money_25000_slow";
        public const string pSpecMoney5 = "pur_specmoney_5";
        public const string pSpecMoney5AtSite = "pur_specmoney_5_slow";
        public const string pSpecMoney25 = "pur_specmoney_25";
        public const string pSpecMoney25AtSite = "pur_specmoney_25_slow";
        public const string pNoAds = "pur_no_ads";
        public const string pNoAdsAtSite = "pur_no_ads_slow";
        public const string pRareLootbox5 = "pur_rarelb_5";
        public const string pRareLootbox5AtSite = "pur_rarelb_5_slow";
        public const string pRareLootbox25 = "pur_rarelb_25";
        public const string pRareLootbox25AtSite = "pur_rarelb_25_slow";
        public const string pDifferentLootbox15 = "pur_differentlb_15";
        public const string pDifferentLootbox15AtSite = "pur_differentlb_15_slow";
        public const string pDifferentLootbox75 = "pur_differentlb_75";
        public const string pDifferentLootbox75AtSite = "pur_differentlb_75_slow";
        /// <summary>
        /// Each row is one product: column 0 is the general ID, column 1 the store ID, and column 2
        /// a number that ProcessPurchase parses and passes to DelegatesManager (row 1 gives 8). The
        /// row index is also the set index handed to GiveIAPSet, so reordering rows changes which
        /// set a purchase grants.
        /// </summary>
        public static readonly string[,] pSkinSet = new string[3, 3]
        {
            {"pur_skinset1", "pur_skinset1_slow", "4" },
            {"pur_skinset2", "pur_skinset2_slow", "8" },
            {"pur_skinset3", "pur_skinset3_slow", "12" }
        };
        /// <summary>
        /// Uses the same three-column layout as pSkinSet, and its row index is passed to
        /// GiveIAPStarterPack.
        /// </summary>
        public static readonly string[,] pStarterPack = new string[1, 3]
        {
            {"pur_starterpack1", "pur_starterpack1_spore3d", "2" }
        };

        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }

            // The guard key stores a Time.realtimeSinceStartup deadline, and that clock restarts
            // at zero on each launch; a value saved in an earlier session could be larger than the
            // new clock and block buying until the clock caught up.
            PlayerPrefs.DeleteKey("Pur_DoubleClick");
        }
        /// <summary>
        /// Returns at once when both references are already set, so repeated calls after a
        /// successful connection do nothing.
        /// </summary>
        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            builder.AddProduct(pMoney5000, ProductType.Consumable, new IDs()
            {
                { pMoney5000AtSite, "AppleAppStore" },
                { pMoney5000AtSite, GooglePlay.Name }
            });
            builder.AddProduct(pMoney25000, ProductType.Consumable, new IDs()
            {
                { pMoney25000AtSite, "AppleAppStore" },
                { pMoney25000AtSite, GooglePlay.Name }
            });
            builder.AddProduct(pSpecMoney5, ProductType.Consumable, new IDs()
            {
                { pSpecMoney5AtSite, "AppleAppStore" },
                { pSpecMoney5AtSite, GooglePlay.Name }
            });
            builder.AddProduct(pSpecMoney25, ProductType.Consumable, new IDs()
            {
                { pSpecMoney25AtSite, "AppleAppStore" },
                { pSpecMoney25AtSite, GooglePlay.Name }
            });
            // NonConsumable, unlike the currency and lootbox products, so the store keeps a record
            // of ownership and the product can come back through restore.
            builder.AddProduct(pNoAds, ProductType.NonConsumable, new IDs()
            {
                { pNoAdsAtSite, "AppleAppStore" },
                { pNoAdsAtSite, GooglePlay.Name }
            });
            builder.AddProduct(pRareLootbox5, ProductType.Consumable, new IDs()
            {
                { pRareLootbox5AtSite, "AppleAppStore" },
                { pRareLootbox5AtSite, GooglePlay.Name }
            });
            builder.AddProduct(pRareLootbox25, ProductType.Consumable, new IDs()
            {
                { pRareLootbox25AtSite, "AppleAppStore" },
                { pRareLootbox25AtSite, GooglePlay.Name }
            });
            builder.AddProduct(pDifferentLootbox15, ProductType.Consumable, new IDs()
            {
                { pDifferentLootbox15AtSite, "AppleAppStore" },
                { pDifferentLootbox15AtSite, GooglePlay.Name }
            });
            builder.AddProduct(pDifferentLootbox75, ProductType.Consumable, new IDs()
            {
                { pDifferentLootbox75AtSite, "AppleAppStore" },
                { pDifferentLootbox75AtSite, GooglePlay.Name }
            });
            // Skin sets are registered from the table, so every row from 0 to GetLength(0)-1 is
            // sold as a NonConsumable with its column-1 store ID.
            for (int i = 0; i < pSkinSet.GetLength(0); i++)
            {
                builder.AddProduct(pSkinSet[i, 0], ProductType.NonConsumable, new IDs()
                {
                   { pSkinSet[i, 1], "AppleAppStore" },
                   { pSkinSet[i, 1], GooglePlay.Name }
                });
            }
            for (int i = 0; i < pStarterPack.GetLength(0); i++)
            {
                builder.AddProduct(pStarterPack[i, 0], ProductType.NonConsumable, new IDs()
                {
                   { pStarterPack[i, 1], "AppleAppStore" },
                   { pStarterPack[i, 1], GooglePlay.Name }
                });
            }

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// Looks the general ID up in the controller's product list and starts the purchase only if
        /// the store reports the product as available. Before initialization, or for an unknown or
        /// unavailable product, it does nothing and gives the caller no signal.
        /// </summary>
        public void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (PlayerPrefs.GetFloat("Pur_DoubleClick") > Time.realtimeSinceStartup) return;
            // The deadline is set before the initialization and product checks, so even a click
            // that starts nothing blocks further clicks for the next two seconds.
            PlayerPrefs.SetFloat("Pur_DoubleClick", Time.realtimeSinceStartup + 2);

            try
            {
                if (IsInitialized())
                {
                    // ... look up the Product reference with the general product identifier and the Purchasing 
                    // system's products collection.
                    Product product = m_StoreController.products.WithID(productId);

                    // If the look up found a product for this device's store and that product is ready to be sold ... 
                    if (product != null && product.availableToPurchase)
                    {
                        // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                        // asynchronously.
                        m_StoreController.InitiatePurchase(product);
                    }
                    // Otherwise ...
                    else
                    {
                        // ... report the product look-up failure situation  
                    }
                }
                // Otherwise ...
                else
                {
                    // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                    // retrying initiailization.
                }
            }
            catch
            {

            }
        }
        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
                // ... begin restoring purchases

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                });
            }
            // Otherwise ...
            else
            {
                // We are not running on an Apple device. No work is necessary to restore purchases.
            }
        }
        //
        // --- IStoreListener
        //
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }
        /// <summary>
        /// The references stay null, so IsInitialized keeps returning false and BuyProductID and
        /// RestorePurchases do nothing. Start tries again only on an instance that starts later.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        }

        /// <summary>
        /// Compares the bought general ID with each constant using ordinal comparison, grants the
        /// goods through MI_Menu.Link, and passes a number to
        /// DelegatesManager.OnPlayerBoughtInAppPurchase. Returning Complete tells Unity Purchasing
        /// the transaction is finished so it is not delivered again; an ID that matches nothing
        /// still returns Complete.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // A product has been purchased by this user.
            if (string.Equals(args.purchasedProduct.definition.id, pMoney5000, System.StringComparison.Ordinal))
            {
                // Grants are made through MI_Menu.Link.player, so the menu and its player must
                // exist when the store calls back, including callbacks for restored or pending
                // purchases.
                MI_Menu.Link.player.PlayerData.AddPlayerDNA(5000);
                DelegatesManager.OnPlayerBoughtInAppPurchase(1);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pMoney25000, System.StringComparison.Ordinal))
            {
                MI_Menu.Link.player.PlayerData.AddPlayerDNA(25000);
                DelegatesManager.OnPlayerBoughtInAppPurchase(4);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pSpecMoney5, System.StringComparison.Ordinal))
            {
                MI_Menu.Link.player.PlayerData.AddLVLPoints(5);
                DelegatesManager.OnPlayerBoughtInAppPurchase(1);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pSpecMoney25, System.StringComparison.Ordinal))
            {
                MI_Menu.Link.player.PlayerData.AddLVLPoints(25);
                DelegatesManager.OnPlayerBoughtInAppPurchase(4);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pRareLootbox5, System.StringComparison.Ordinal))
            {
                MI_Menu.Link.player.LootboxData.Give(LootboxManager.eType.Type3, 5);
                DelegatesManager.OnPlayerBoughtInAppPurchase(1);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pRareLootbox25, System.StringComparison.Ordinal))
            {
                MI_Menu.Link.player.LootboxData.Give(LootboxManager.eType.Type3, 25);
                DelegatesManager.OnPlayerBoughtInAppPurchase(4);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pDifferentLootbox15, System.StringComparison.Ordinal))
            {
                // Five of each of the three lootbox types gives the 15 in the product name; the 75
                // pack below gives 25 of each.
                MI_Menu.Link.player.LootboxData.Give(LootboxManager.eType.Type1, 5);
                MI_Menu.Link.player.LootboxData.Give(LootboxManager.eType.Type2, 5);
                MI_Menu.Link.player.LootboxData.Give(LootboxManager.eType.Type3, 5);
                DelegatesManager.OnPlayerBoughtInAppPurchase(2);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pDifferentLootbox75, System.StringComparison.Ordinal))
            {
                MI_Menu.Link.player.LootboxData.Give(LootboxManager.eType.Type1, 25);
                MI_Menu.Link.player.LootboxData.Give(LootboxManager.eType.Type2, 25);
                MI_Menu.Link.player.LootboxData.Give(LootboxManager.eType.Type3, 25);
                DelegatesManager.OnPlayerBoughtInAppPurchase(7);
            }
            else if (string.Equals(args.purchasedProduct.definition.id, pNoAds, System.StringComparison.Ordinal))
            {
                // Stored in PlayerPrefs so the purchase outlasts the session, while the DisableAds
                // call below acts on the running session's banner with a zero TimeSpan.
                PlayerPrefs.SetInt("Data_NoAds", 315);
                AdsManager.Instance.DisableAds(AdsManager.AdType.Banner, AdsManager.PeriodType.Session, new System.TimeSpan());

                DelegatesManager.OnPlayerBoughtInAppPurchase(1);
            }
            // Table products are checked after the if-chain, but their IDs differ from every
            // constant above, so a single purchase matches at most one branch.
            for (int i = 0; i < pSkinSet.GetLength(0); i++)
            {
                if (string.Equals(args.purchasedProduct.definition.id, pSkinSet[i, 0], System.StringComparison.Ordinal))
                {
                    int crystal = 1;
                    // int.TryParse writes its out value whether or not it succeeds: "4" gives 4,
                    // and text that does not parse gives 0, which replaces the initial 1.
                    int.TryParse(pSkinSet[i, 2], out crystal);

                    // The table row i selects the set, and the text refresh that follows makes the
                    // store UI show the new skin state.
                    MI_Menu.Link.Store.subInAppPurchases.GiveIAPSet(i);
                    MI_Menu.Link.Store.UI.UpdateAllTextSkinParams();
                    DelegatesManager.OnPlayerBoughtInAppPurchase(crystal);
                }
            }
            for (int i = 0; i < pStarterPack.GetLength(0); i++)
            {
                if (string.Equals(args.purchasedProduct.definition.id, pStarterPack[i, 0], System.StringComparison.Ordinal))
                {
                    int crystal = 1;
                    int.TryParse(pStarterPack[i, 2], out crystal);
                    // Starter packs take the same path as skin sets, but through their own giver
                    // and with their own row index.
                    MI_Menu.Link.Store.subInAppPurchases.GiveIAPStarterPack(i);
                    MI_Menu.Link.Store.UI.UpdateAllTextSkinParams();
                    DelegatesManager.OnPlayerBoughtInAppPurchase(crystal);
                }
            }
            return PurchaseProcessingResult.Complete;
        }
        /// <summary>
        /// Nothing changes on failure; the guard deadline set in BuyProductID still expires on its
        /// own after two seconds.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
        }
    }
}

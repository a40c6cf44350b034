// Stand-in for the Unity IAP billing service (UnityEngine.Purchasing); it answers every purchase unpaid.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        static bool completeNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Answers at once with OnInitialized and never with OnInitializeFailed; Unity answers
            // later.
            listener.OnInitialized(new StoreController(listener, new ProductCollection(builder.products)), new ExtensionProvider());
        }

        // For tests only: the next purchase is paid (ProcessPurchase) instead of declined.
        public static void CompleteNextPurchase()
        {
            completeNext = true;
        }

        class StoreController : IStoreController
        {
            readonly IStoreListener listener;

            public StoreController(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            /// <summary>
            /// Replies before returning: the purchase is declined unless CompleteNextPurchase was
            /// called, and that call pays for one purchase only; Unity replies later.
            /// </summary>
            public void InitiatePurchase(Product product)
            {
                if (completeNext)
                {
                    completeNext = false;
                    Debug.Log("[IAP] " + product.definition.id + ": paid");
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                    return;
                }
                Debug.Log("[IAP] " + product.definition.id + ": not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        class ExtensionProvider : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default(T);
            }

            // Nothing was bought before, so there is nothing to restore.
            public void RestoreTransactions(System.Action<bool> callback)
            {
                callback(true);
            }
        }
    }
}

using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

namespace UnityStandardAssets.CrossPlatformInput                          
{
    // Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Static so the controller outlives this object and scene reloads; Start initializes only
        /// while it is still null.
        /// </summary>
        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        /// <summary>
        /// The same id is registered in InitializePurchasing and matched in checkporduct and
        /// ProcessPurchase, so all three must agree.
        /// </summary>
        public static string kProductIDNonConsumable_NoAds = "com.lanterel.impossiblebumpball.noads";
       

        void Start()

        {
            // If we haven't set up the Unity Purchasing reference


            if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }

        // Runs even when already initialized, so every Start rechecks the receipt.
        CheckProd(kProductIDNonConsumable_NoAds);

        }

        public void CheckProd(string prodid)
        {

            // Started by method name, so renaming checkporduct breaks this without a compile
            // error.
            StartCoroutine("checkporduct", prodid);

        }

        IEnumerator checkporduct(string prodid)
        {
            Debug.Log("++++++++++++++++++++++++++");
            // Waits a fixed 5 seconds for the async initialization; if it has not finished by
            // then, this check is skipped until the next Start.
            yield return new WaitForSeconds(5f);

            if (m_StoreController == null)
                yield break;

            Product cproduct = m_StoreController.products.WithID(prodid);

            // A receipt only ever sets NoAds to 1; nothing here sets it back to 0.
            if (cproduct != null && cproduct.hasReceipt)
            {
                if (prodid == kProductIDNonConsumable_NoAds)
                {
                    Debug.Log("removeads");
                    PlayerPrefs.SetInt("NoAds", 1);
                }
            }

        }



        /// <summary>
        /// Returns at once when both references are set; otherwise it asks Unity Purchasing to
        /// initialize again.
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
            builder.AddProduct(kProductIDNonConsumable_NoAds, ProductType.NonConsumable);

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
        /// Skipped when NoAds is already 1, so a second purchase is not started.
        /// </summary>
        public void BuyNonConsumable_noad()
        {
            // Buy the non-consumable product using its general identifier. Expect a response either 
            // through ProcessPurchase or OnPurchaseFailed asynchronously.
            if (PlayerPrefs.GetInt("NoAds") < 1)
            {
                BuyProductID(kProductIDNonConsumable_NoAds);
            }
        }


        /// <summary>
        /// On failure it only logs; the caller gets no result.
        /// </summary>
        void BuyProductID(string productId)

        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }


        /// <summary>
        /// Needs initialization; on Apple players it only logs a start message, and elsewhere it
        /// logs that restore is unsupported.
        /// </summary>
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer)
            {
              
                Debug.Log("RestorePurchases started ...");

                
            }
            // Otherwise ...
            else
            {
               
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


        // --- IStoreListener

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;

            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;


           
        }


        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. 
            // Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        /// <summary>
        /// Complete tells Unity Purchasing not to deliver this purchase again, so NoAds has to be
        /// written before returning.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
             if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable_NoAds, StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));              
                PlayerPrefs.SetInt("NoAds", 1);
            }

            // An unknown product has been purchased by this user.
            else
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Logs the store-specific id, not the general id used elsewhere in this class.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }
    }
}

/*
 * Sells in-game currency and a starter pack through Unity IAP and applies what each purchase
 * grants. Start begins initialization once per process by registering every entry of
 * inAppProducts. OnInitialized then keeps the store controller and extension provider in static
 * fields and fills the price labels. PurchaseItemButton and BuyProductID hand a purchase to the
 * store, which answers through ProcessPurchase or OnPurchaseFailed. ProcessPurchase validates the
 * receipt and adds medals, cash or starter-pack items to GameStatisticsManager and PlayerPrefs.
 * Both answers hide the loading overlay and show the success or failure dialog, and Update copies
 * the balances into the labels every frame.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Purchasing.Security;

public class IAP : MonoBehaviour, IStoreListener
{
   /// <summary>
   /// Set by Awake, so it points at the most recently awoken IAP and stays null until one has
   /// awoken.
   /// </summary>
   private static IAP instance;

   public static IAP Instance
   {
      get
      {
         return instance;
      }
   }

   /// <summary>
   /// The five medal price labels are filled once by OnInitialized with the localized price and
   /// currency code of the matching medals product.
   /// </summary>
   public Text medalsSmall;
   public Text medalsMedium;
   public Text medalsLarge;
   public Text medalsXL;
   public Text medalsXXL;


   /// <summary>
   /// The bucks price labels are filled the same way from the bucks products, small through xxl.
   /// </summary>
   public Text bucksSmall;
   public Text bucksMedium;
   public Text bucksLarge;
   public Text bucksXL;
   public Text bucksXXL;


   // Unity IAP Objects
   private static IStoreController m_StoreController;
   /// <summary>
   /// Both references are static and set only by OnInitialized, so they outlive this component: a
   /// later IAP instance finds them already set, and its Start skips initialization.
   /// </summary>
   private static IExtensionProvider m_StoreExtensionProvider;
   public MonoBehaviour _Main;

   /// <summary>
   /// One product to register with the store; the Inspector fills an array of these.
   /// </summary>
   [System.Serializable]
   public struct StoreItem
   {
      /// <summary>
      /// Passed to ConfigurationBuilder.AddProduct and used as the product ID throughout, both in
      /// the price lookups and in the ProcessPurchase matching.
      /// </summary>
      public string productID;
      public string iOSID;
      /// <summary>
      /// Passed to AddProduct along with productID, so the store knows how to treat the product.
      /// </summary>
      public ProductType type;
   }

   /// <summary>
   /// Every entry is registered in InitializePurchasing; an empty array registers no products.
   /// </summary>
   public StoreItem[] inAppProducts;

   public GameObject IAPMenuObj;
   /// <summary>
   /// Overlay shown while a purchase is pending; every result path of ProcessPurchase,
   /// OnPurchaseFailed and FailPurchase hides it, and ShowIAPMenu resets it to hidden.
   /// </summary>
   public GameObject loadingObj;
   /// <summary>
   /// Shown by Start only on the iPhone player.
   /// </summary>
   public GameObject restoreButton;

   /// <summary>
   /// The starter pack dialog and button are both hidden once a starter pack is granted, so it
   /// cannot be offered again during this session.
   /// </summary>
   public GameObject starterPackDialg;
   public GameObject starterPackBtn;

   /// <summary>
   /// The success and failure dialogs are turned on by purchase results and turned off again only
   /// by ShowIAPMenu.
   /// </summary>
   public GameObject purchaseSuccessfulObj;
   public GameObject purchaseFailedObj;
   public Text purchaseFailedText;

   /// <summary>
   /// The four balance labels are rewritten every frame by Update.
   /// </summary>
   public Text cashLabel;
   public Text medalLabel;
   public Text grenadeLabel;
   public Text armorLabel;

   /// <summary>
   /// Registering the singleton in Awake makes Instance available to other components' Start
   /// methods.
   /// </summary>
   void Awake()
   {
      instance = this;
   }

   /// <summary>
   /// Markers that ShowIAPMenu turns on when the no-ads or missions unlock is already owned.
   /// </summary>
   public GameObject adsPurchased;
   public GameObject missionsPurchased;

   /// <summary>
   /// Starts store setup and sets the visibility of the restore button.
   /// </summary>
   void Start()
   {
      //If we haven't set up the Unity Purchasing reference
      if (m_StoreController == null)
      {
         // The null check on the static controller keeps a later instance from starting a second
         // initialization; InitializePurchasing has its own IsInitialized guard as well.
         InitializePurchasing();
      }

      // The restore button appears only on the iPhone player, although RestorePurchases also runs
      // on the macOS player.
      if (Application.platform == RuntimePlatform.IPhonePlayer)
      {
         restoreButton.SetActive(true);
      }
      else
      {
         restoreButton.SetActive(false);
      }
   }

   /// <summary>
   /// Starts asynchronous store setup; the outcome arrives through OnInitialized or
   /// OnInitializeFailed, with this component acting as the listener.
   /// </summary>
   public void InitializePurchasing()
   {
      //If we have already connected to Purchasing ...
      if (IsInitialized())
      {
         // ... we are done here.
         return;
      }

      // Create a builder, firstly passing in a suite of Unity provided stores.
      var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

      // Each product must be added before Initialize is called, since the builder is the store's
      // whole product catalogue.
      foreach (var item in inAppProducts)
      {
         builder.AddProduct(item.productID, item.type);
      }
      // Returns at once; until OnInitialized runs, the store references stay null and purchases
      // cannot start.
      UnityPurchasing.Initialize(this, builder);
   }

   private bool IsInitialized()
   {
      // Only say we are initialized if both the Purchasing references are set.
      return m_StoreController != null && m_StoreExtensionProvider != null;
   }

   //BUY PRODUCT
   public void BuyProductID(string productId)
   {
      // The store takes the payment; only its ProcessPurchase grants, after receipt validation.
      m_StoreController.InitiatePurchase(productId);
      // InitiatePurchase needs m_StoreController, which only OnInitialized sets; control comes
      // back here at once and the store's answer arrives later through ProcessPurchase or
      // OnPurchaseFailed.
      return;

      if (string.Equals(productId, "com.dorradex.thegreatarmy.medals.small", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.medals.small", System.StringComparison.Ordinal))
      {
         purchaseSuccessfulObj.SetActive(true);
         GameStatisticsManager.Instance.totalMedals += 45;

         PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }
      else if (string.Equals(productId, "com.dorradex.thegreatarmy.medals.medium", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.medals.medium", System.StringComparison.Ordinal))
      {
         purchaseSuccessfulObj.SetActive(true);
         GameStatisticsManager.Instance.totalMedals += 96;

         PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }
      else if (string.Equals(productId, "com.dorradex.thegreatarmy.medals.large", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.medals.large", System.StringComparison.Ordinal))
      {
         purchaseSuccessfulObj.SetActive(true);
         GameStatisticsManager.Instance.totalMedals += 250;

         PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }
      else if (string.Equals(productId, "com.dorradex.thegreatarmy.medals.xl", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.medals.xl", System.StringComparison.Ordinal))
      {
         purchaseSuccessfulObj.SetActive(true);
         GameStatisticsManager.Instance.totalMedals += 520;

         PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }
      else if (string.Equals(productId, "com.dorradex.thegreatarmy.medals.xxl", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.medals.xxl", System.StringComparison.Ordinal))
      {
         purchaseSuccessfulObj.SetActive(true);
         GameStatisticsManager.Instance.totalMedals += 1200;

         PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }

      else if (string.Equals(productId, "com.dorradex.thegreatarmy.bucks.small", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.bucks.small", System.StringComparison.Ordinal))
      {
         purchaseSuccessfulObj.SetActive(true);
         GameStatisticsManager.Instance.totalCash += 210;

         PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash);
         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }
      else if (string.Equals(productId, "com.dorradex.thegreatarmy.bucks.medium", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.bucks.medium", System.StringComparison.Ordinal))
      {
         purchaseSuccessfulObj.SetActive(true);
         GameStatisticsManager.Instance.totalCash += 450;

         PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash);
         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }
      else if (string.Equals(productId, "com.dorradex.thegreatarmy.bucks.large", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.bucks.large", System.StringComparison.Ordinal))
      {
         purchaseSuccessfulObj.SetActive(true);
         GameStatisticsManager.Instance.totalCash += 1150;

         PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash);
         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }
      else if (string.Equals(productId, "com.dorradex.thegreatarmy.bucks.xl", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.bucks.xl", System.StringComparison.Ordinal))
      {
         purchaseSuccessfulObj.SetActive(true);
         GameStatisticsManager.Instance.totalCash += 2400;

         PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash);
         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }
      else if (string.Equals(productId, "com.dorradex.thegreatarmy.bucks.xxl", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.bucks.xxl", System.StringComparison.Ordinal))
      {
         purchaseSuccessfulObj.SetActive(true);
         GameStatisticsManager.Instance.totalCash += 5000;

         PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash);
         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }
      else if (string.Equals(productId, "com.dorradex.thegreatarmy.starterpack", System.StringComparison.Ordinal)
         || string.Equals(productId, "com.dorradex.thegloriousresolve.starterpack", System.StringComparison.Ordinal))
      {
         starterPackBtn.SetActive(false);
         starterPackDialg.SetActive(false);
         purchaseSuccessfulObj.SetActive(true);

         GameStatisticsManager.Instance.totalMedals += 150;
         PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);

         PlayerPrefs.SetInt("Grenades", PlayerPrefs.GetInt("Grenades") + 3);
         PlayerPrefs.SetInt("HasArmor", PlayerPrefs.GetInt("HasArmor") + 3);

         string gun = GameState.AllGuns.M1911S.ToString();
         PlayerPrefs.SetInt("WeaponPurchased" + gun, 1);

         PlayerPrefs.SetInt("StarterPack", 1);

         PlayerPrefs.SetInt("WeaponLevel" + gun, PlayerPrefs.GetInt("WeaponLevel" + gun, 0) + 1);

         PlayerPrefs.Save();

         PlayerPrefs.Save();

         loadingObj.SetActive(false);
      }
      else
      {
         starterPackDialg.SetActive(false);
         FailPurchase("Incorrect Purchase!");
         Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", productId));
      }

      loadingObj.SetActive(false);
   }

   /// <summary>
   /// Restored transactions are delivered to ProcessPurchase, which grants them through the same
   /// branches as new purchases.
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
         // ... begin restoring purchases
         Debug.Log("RestorePurchases started ...");

         // Fetch the Apple store-specific subsystem.
         var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
         // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
         // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
         apple.RestoreTransactions((result) =>
         {
            // The first phase of restoration. If no more responses are received on ProcessPurchase then 
            // no purchases are available to be restored.
            Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
         });
      }
      // Otherwise ...
      else
      {
         // We are not running on an Apple device. No work is necessary to restore purchases.
         Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
      }
   }

   /// <summary>
   /// Unity IAP calls this once setup succeeds; after it, IsInitialized returns true and purchases
   /// and restores can go ahead.
   /// </summary>
   public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
   {
      // Purchasing has succeeded initializing. Collect our Purchasing references.
      Debug.Log("OnInitialized: PASS");

      // Overall Purchasing system, configured with products for this application.
      m_StoreController = controller;
      // Store specific subsystem, for accessing device-specific store features.
      m_StoreExtensionProvider = extensions;


      // Each label reads "price  code" with two spaces between, e.g. a localizedPrice of 0.99 and
      // an isoCurrencyCode of USD give "0.99  USD". Only the first of the two ID prefixes that
      // ProcessPurchase accepts is looked up here, so these exact IDs must be among the products
      // registered from inAppProducts.
      medalsSmall.text = m_StoreController.products.WithID("com.dorradex.thegreatarmy.medals.small").metadata.localizedPrice.ToString() + "  " + m_StoreController.products.WithID("com.dorradex.thegreatarmy.medals.small").metadata.isoCurrencyCode;
      medalsMedium.text = m_StoreController.products.WithID("com.dorradex.thegreatarmy.medals.medium").metadata.localizedPrice.ToString() + "  " + m_StoreController.products.WithID("com.dorradex.thegreatarmy.medals.medium").metadata.isoCurrencyCode;
      medalsLarge.text = m_StoreController.products.WithID("com.dorradex.thegreatarmy.medals.large").metadata.localizedPrice.ToString() + "  " + m_StoreController.products.WithID("com.dorradex.thegreatarmy.medals.large").metadata.isoCurrencyCode;
      medalsXL.text = m_StoreController.products.WithID("com.dorradex.thegreatarmy.medals.xl").metadata.localizedPrice.ToString() + "  " + m_StoreController.products.WithID("com.dorradex.thegreatarmy.medals.xl").metadata.isoCurrencyCode;
      medalsXXL.text = m_StoreController.products.WithID("com.dorradex.thegreatarmy.medals.xxl").metadata.localizedPrice.ToString() + "  " + m_StoreController.products.WithID("com.dorradex.thegreatarmy.medals.xxl").metadata.isoCurrencyCode;

      // The same price and currency format, applied to the five bucks products.
      bucksSmall.text = m_StoreController.products.WithID("com.dorradex.thegreatarmy.bucks.small").metadata.localizedPrice.ToString() + "  " + m_StoreController.products.WithID("com.dorradex.thegreatarmy.bucks.small").metadata.isoCurrencyCode;
      bucksMedium.text = m_StoreController.products.WithID("com.dorradex.thegreatarmy.bucks.medium").metadata.localizedPrice.ToString() + "  " + m_StoreController.products.WithID("com.dorradex.thegreatarmy.bucks.medium").metadata.isoCurrencyCode;
      bucksLarge.text = m_StoreController.products.WithID("com.dorradex.thegreatarmy.bucks.large").metadata.localizedPrice.ToString() + "  " + m_StoreController.products.WithID("com.dorradex.thegreatarmy.bucks.large").metadata.isoCurrencyCode;
      bucksXL.text = m_StoreController.products.WithID("com.dorradex.thegreatarmy.bucks.xl").metadata.localizedPrice.ToString() + "  " + m_StoreController.products.WithID("com.dorradex.thegreatarmy.bucks.xl").metadata.isoCurrencyCode;
      bucksXXL.text = m_StoreController.products.WithID("com.dorradex.thegreatarmy.bucks.xxl").metadata.localizedPrice.ToString() + "  " + m_StoreController.products.WithID("com.dorradex.thegreatarmy.bucks.xxl").metadata.isoCurrencyCode;
   }

   /// <summary>
   /// Only logs the reason, so the store references stay null and IsInitialized stays false; Start
   /// on a later IAP instance, or a direct call to InitializePurchasing, will try again.
   /// </summary>
   public void OnInitializeFailed(InitializationFailureReason error)
   {
      Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
   }

   /// <summary>
   /// Unity IAP calls this for each purchase the store completes, including restored ones.
   /// Returning Complete marks the transaction finished, so the store does not deliver it again,
   /// whether or not anything was granted.
   /// </summary>
   public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
   {
      bool validPurchase = true; // Presume valid for platforms with no R.V.

      // The validator checks receipts against Google Play and Apple data together with the app's
      // bundle identifier, so a receipt issued for another app identifier fails.
      var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
         AppleTangle.Data(), Application.bundleIdentifier);

      // Prepare the validator with the secrets we prepared in the Editor
      // obfuscation script.
      try
      {
         // On Google Play, result will have a single product Id.
         // On Apple stores, receipts contain multiple products.
         var result = validator.Validate(args.purchasedProduct.receipt);
         // For informational purposes, we list the receipt(s)
         Debug.Log("Receipt is valid. Contents:");
         // An Apple receipt can hold several products, so this loop may log more than the one just
         // bought; only args.purchasedProduct decides what is granted below.
         foreach (IPurchaseReceipt productReceipt in result)
         {
            Debug.Log(productReceipt.productID);
            Debug.Log(productReceipt.purchaseDate);
            Debug.Log(productReceipt.transactionID);
         }
      }
      catch (IAPSecurityException)
      {
         // Only IAPSecurityException is caught; any other exception from Validate leaves
         // ProcessPurchase without granting anything or returning a result.
         Debug.Log("Invalid receipt, not unlocking content");
         validPurchase = false;
      }

      // Each branch below accepts a product under either of two ID prefixes by exact,
      // case-sensitive comparison. Amounts: medals small to xxl add 45, 96, 250, 520 and 1200, and
      // bucks add 210, 450, 1150, 2400 and 5000.
      if (validPurchase)
      {
         Debug.Log("PURCHASE VALID");

         // With totalMedals at 100, a medals.small purchase leaves it at 145.
         if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.medals.small", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.medals.small", System.StringComparison.Ordinal))
         {
            purchaseSuccessfulObj.SetActive(true);
            // Changes the in-memory total that Update displays; the next two lines store the same
            // value so it survives a restart.
            GameStatisticsManager.Instance.totalMedals += 45;

            PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
            // Saving right away keeps the grant even if the app quits before PlayerPrefs would
            // otherwise be written.
            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }
         else if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.medals.medium", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.medals.medium", System.StringComparison.Ordinal))
         {
            purchaseSuccessfulObj.SetActive(true);
            GameStatisticsManager.Instance.totalMedals += 96;

            PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }
         else if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.medals.large", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.medals.large", System.StringComparison.Ordinal))
         {
            purchaseSuccessfulObj.SetActive(true);
            GameStatisticsManager.Instance.totalMedals += 250;

            PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }
         else if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.medals.xl", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.medals.xl", System.StringComparison.Ordinal))
         {
            purchaseSuccessfulObj.SetActive(true);
            GameStatisticsManager.Instance.totalMedals += 520;

            PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }
         else if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.medals.xxl", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.medals.xxl", System.StringComparison.Ordinal))
         {
            purchaseSuccessfulObj.SetActive(true);
            GameStatisticsManager.Instance.totalMedals += 1200;

            PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);
            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }

         else if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.bucks.small", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.bucks.small", System.StringComparison.Ordinal))
         {
            // The bucks branches change totalCash and store it under StatstotalCash, just as the
            // medal branches do with StatstotalMedals.
            purchaseSuccessfulObj.SetActive(true);
            // With totalCash at 1000, a bucks.small purchase leaves it at 1210.
            GameStatisticsManager.Instance.totalCash += 210;

            PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash);
            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }
         else if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.bucks.medium", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.bucks.medium", System.StringComparison.Ordinal))
         {
            purchaseSuccessfulObj.SetActive(true);
            GameStatisticsManager.Instance.totalCash += 450;

            PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash);
            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }
         else if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.bucks.large", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.bucks.large", System.StringComparison.Ordinal))
         {
            purchaseSuccessfulObj.SetActive(true);
            GameStatisticsManager.Instance.totalCash += 1150;

            PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash);
            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }
         else if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.bucks.xl", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.bucks.xl", System.StringComparison.Ordinal))
         {
            purchaseSuccessfulObj.SetActive(true);
            GameStatisticsManager.Instance.totalCash += 2400;

            PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash);
            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }
         else if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.bucks.xxl", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.bucks.xxl", System.StringComparison.Ordinal))
         {
            purchaseSuccessfulObj.SetActive(true);
            GameStatisticsManager.Instance.totalCash += 5000;

            PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash);
            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }

         else if (string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegreatarmy.starterpack", System.StringComparison.Ordinal)
         || string.Equals(args.purchasedProduct.definition.id, "com.dorradex.thegloriousresolve.starterpack", System.StringComparison.Ordinal))
         {
            // The starter pack gives 150 medals, 3 grenades, 3 armor, the M1911S pistol and one
            // level on that pistol, then sets the StarterPack flag.
            starterPackBtn.SetActive(false);
            starterPackDialg.SetActive(false);
            purchaseSuccessfulObj.SetActive(true);
            GameStatisticsManager.Instance.totalMedals += 150;
            PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals);

            // GetInt returns 0 for a missing key, so a first-time buyer ends with 3 grenades and 3
            // armor, and each further grant adds 3 more.
            PlayerPrefs.SetInt("Grenades", PlayerPrefs.GetInt("Grenades") + 3);
            PlayerPrefs.SetInt("HasArmor", PlayerPrefs.GetInt("HasArmor") + 3);

            // The enum name becomes the key suffix, giving keys such as "WeaponPurchased" plus
            // "M1911S".
            GameState.AllGuns gun2 = GameState.AllGuns.M1911S;
            string gun = gun2.ToString();
            PlayerPrefs.SetInt("WeaponPurchased" + gun, 1);

            PlayerPrefs.SetInt("StarterPack", 1);

            // The level defaults to 0, so the first grant sets it to 1 and each later grant raises
            // it by one.
            PlayerPrefs.SetInt("WeaponLevel" + gun, PlayerPrefs.GetInt("WeaponLevel" + gun, 0) + 1);

            PlayerPrefs.Save();

            PlayerPrefs.Save();

            loadingObj.SetActive(false);
         }
         else
         {
            // A product that passed validation but matches no branch gets no reward; the failure
            // dialog shows "Incorrect Purchase!" and the transaction is still completed below.
            starterPackDialg.SetActive(false);
            FailPurchase("Incorrect Purchase!");
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
         }
      }
      else
      {
         // A receipt that fails validation grants nothing, and the transaction is still completed
         // below.
         FailPurchase("Validation Error!");
         Debug.Log("Receipt not validated from server");
      }

      // Every branch leaves the loading overlay hidden, whichever path was taken.
      loadingObj.SetActive(false);

      // Complete is returned on every path that gets this far, including validation failures and
      // unrecognized products.
      return PurchaseProcessingResult.Complete;
   }

   /// <summary>
   /// Unity IAP calls this when a purchase is cancelled or fails; the log shows the store-specific
   /// ID, which may differ from the definition ID used elsewhere.
   /// </summary>
   public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
   {
      // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
      // this reason with the user to guide their troubleshooting actions.
      Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

      loadingObj.SetActive(false);

      FailPurchase("Purchase Failed!");
   }

   /// <summary>
   /// Entry point for purchase buttons: it screens two one-time unlocks and sends everything else
   /// straight to BuyProductID.
   /// </summary>
   public void PurchaseItemButton(string productID)
   {
      if (productID == "com.dorradexgames.battlefield.missionpackcomplete")
      {
         // The missions pack is sold only while fewer than 7 legendary missions are completed and
         // UnlockAllMissions is unset. At 6 the purchase starts; at 7 the call does nothing and
         // gives no feedback. This matches ShowIAPMenu, which shows missionsPurchased above 6.
         if (PlayerPrefs.GetInt("MissionsCompletedLegendary") < 7 && PlayerPrefs.GetInt("UnlockAllMissions", 0) == 0)
         {
            BuyProductID(productID);
         }
      }
      else if (productID == "com.dorradexgames.battlefield.noads")
      {
         // The no-ads product is sold only while NoAds is 0 (missing counts as 0); otherwise the
         // call does nothing.
         if (PlayerPrefs.GetInt("NoAds", 0) == 0)
         {
            BuyProductID(productID);
         }
      }
      else
      {
         BuyProductID(productID);
      }
   }

   /// <summary>
   /// Shows the failure dialog with msg and hides the loading overlay; callers pass "Incorrect
   /// Purchase!", "Validation Error!" or "Purchase Failed!".
   /// </summary>
   private void FailPurchase(string msg = "Purchase Failed!")
   {
      purchaseFailedObj.SetActive(true);
      purchaseFailedText.text = msg;

      loadingObj.SetActive(false);
   }

   /// <summary>
   /// Opens the purchase menu in place of the main GUI and clears the loading, failure and success
   /// overlays, so the result of an earlier purchase is not still showing.
   /// </summary>
   public void ShowIAPMenu()
   {
      IAPMenuObj.SetActive(true);
      GUIManager.Instance.mainGui.SetActive(false);
      loadingObj.SetActive(false);
      purchaseFailedObj.SetActive(false);
      purchaseSuccessfulObj.SetActive(false);

      // The missions marker shows at 7 or more legendary missions, the same point at which
      // PurchaseItemButton stops selling the missions pack.
      if (PlayerPrefs.GetInt("MissionsCompletedLegendary", 0) > 6)
      {
         missionsPurchased.SetActive(true);
      }
      else
      {
         missionsPurchased.SetActive(false);
      }

      // The no-ads marker shows only when NoAds is exactly 1.
      if (PlayerPrefs.GetInt("NoAds", 0) == 1)
      {
         adsPurchased.SetActive(true);
      }
      else
      {
         adsPurchased.SetActive(false);
      }
   }

   /// <summary>
   /// Closes the purchase menu and decides which screen to show under it.
   /// </summary>
   public void HideIAPMenu()
   {
      // Hides the banner ad before the menu closes.
      AdsManagerRG.Instance.AdmobHideBanner();
      IAPMenuObj.SetActive(false);

      // If the menu was opened over the shop, the main GUI stays hidden so the shop remains the
      // visible screen; otherwise the main GUI comes back.
      if (GUIManager.Instance.shopGui.activeSelf == true)
      {
         GUIManager.Instance.mainGui.SetActive(false);
      }
      else
      {
         GUIManager.Instance.mainGui.SetActive(true);
      }
   }

   /// <summary>
   /// Runs every frame, so grants from ProcessPurchase show up immediately without any explicit
   /// refresh call.
   /// </summary>
   public void Update()
   {
      cashLabel.text = GameStatisticsManager.Instance.totalCash.ToString();
      medalLabel.text = GameStatisticsManager.Instance.totalMedals.ToString();
      // Grenades and armor are read directly from PlayerPrefs, while cash and medals come from
      // GameStatisticsManager's in-memory totals.
      grenadeLabel.text = PlayerPrefs.GetInt("Grenades").ToString();
      armorLabel.text = PlayerPrefs.GetInt("HasArmor").ToString();
   }
}

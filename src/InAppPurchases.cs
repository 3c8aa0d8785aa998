using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP reports results back to this object through the IStoreListener callbacks:
/// OnInitialized, OnInitializeFailed, ProcessPurchase and OnPurchaseFailed.
/// </summary>
public class InAppPurchases : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These ids are matched in ProcessPurchase with a case-sensitive ordinal compare. The coin
    /// amount granted is hardcoded there (5000, 15000, 30000) and is not read from the id, so
    /// changing one means changing the other.
    /// </summary>
    public static string PRODUCT_COINS_SMALL_PACK = "coins5000";                                    //The variable id different coinigs paket
    public static string PRODUCT_COINS_MIDDLE_PACK = "coins15000";                                  //The variable id different coinigs paket
    public static string PRODUCT_COINS_BIG_PACK = "coins30000";                                     //The variable id different coinigs paket
    public static string PRODUCT_NOADS = "adsfree";                                                 //The variable id disable ads paket
    /// <summary>
    /// Static, so the controller outlives this component. Once any instance has initialized, later
    /// instances skip initialization in Start.
    /// </summary>
    private static IStoreController m_StoreController;                                              //The variable Cross platform to purchasing and getting some info about products
    /// <summary>
    /// Both this and the controller must be set before IsInitialized reports true.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;                                     //The variable basic configuration to managing platform purchase.



    /// <summary>
    /// Played on every coin grant, so it must be assigned in the inspector.
    /// </summary>
    public AudioSource buyingCoinsAudio;
    /// <summary>
    /// Instantiated under mainCanvas with worldPositionStays false on every coin grant. It must be
    /// assigned, along with mainCanvas.
    /// </summary>
    public GameObject buyingCoinsParticleSystem;
    /// <summary>
    /// Instantiated under mainCanvas on the ads-free grant, so it must be assigned.
    /// </summary>
    public GameObject buyingFreeAdsParticleSystem;
    public Transform mainCanvas;

    //The methode configure builder, that sends to initialize purchasing
    public void InitializePurchasing()
    {
        //Checking what initialize were done or not
        if (IsInitialized())
        {
            //Return: already initialized
            return;
        }
        //Creating builder to pushing all products, using most common platform purchase
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        //Adding to builder new product ID
        builder.AddProduct(PRODUCT_COINS_SMALL_PACK, ProductType.Consumable);                       //Small pack coins
        // Consumable products can be bought again, and each purchase runs the coin grant once
        // more.
        builder.AddProduct(PRODUCT_COINS_MIDDLE_PACK, ProductType.Consumable);                      //Middle pack coins
        builder.AddProduct(PRODUCT_COINS_BIG_PACK, ProductType.Consumable);                         //Big pack coins
        // NonConsumable, so the store keeps ownership of this product, unlike the coin packs.
        builder.AddProduct(PRODUCT_NOADS, ProductType.NonConsumable);                               //Ads free
        //Initializing configuration builder, sends IStoreListener - that's this object, which gets the results into OnInitialized and OnInitializeFailed
        UnityPurchasing.Initialize(this, builder);
    }
    //Check all initialization done or not
    private bool IsInitialized()
    {
        //Return: Is controller and platform extencions are initialized or not?
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    /// <summary>
    /// Initialization is asynchronous. Until OnInitialized runs, BuyProductID only logs and does
    /// nothing.
    /// </summary>
    private void Start()
    {
        //Checking controller is set up and defined
        if (m_StoreController == null)
        {
            //Calling to intialize all purchasing logic system
            InitializePurchasing();
        }
    }
    /// <summary>
    /// This does not grant anything. The grant happens later in ProcessPurchase, or the failure
    /// arrives in OnPurchaseFailed. Unknown or unavailable ids only log.
    /// </summary>
    public void BuyProductID(string productId)
    {
        //Checking that initialized purchasing ca be continued or not
        if (IsInitialized())
        {
            //Let will be checked is a product found
            Product theProduct = m_StoreController.products.WithID(productId);
            //Checking condition to found and is product are existed and is not null
            if (theProduct != null && theProduct.availableToPurchase)
            {
                //Debug some information about purchasing product
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", theProduct.definition.id));
                //Starting the purchase, the result comes to ProcessPurchase or OnPurchaseFailed
                m_StoreController.InitiatePurchase(theProduct);
            }
            else
            {
                //Debug: Not find this or that products
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            //Debug: initialize failure
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    //Initializing respond
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        //Debug: pass
        Debug.Log("OnInitialized: PASS");
        //Use a open function copyed data of controller to my local variable
        m_StoreController = controller;
        //Use a open function copyed data of extensions to my local variable
        m_StoreExtensionProvider = extensions;
    }
    //This respond my local variable include if initialized fail
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        //Debug: Variable? what goes wrong? why during the initialize something was goes wrong
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    //After a purchase was set
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        //Defining which products has been bought
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COINS_SMALL_PACK, StringComparison.Ordinal))
        {
            //Debug: pass processing of Task to give a coinins to a player from small pack
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            //Calling on a handler what we gave small ammount of coinins
            BuyingCoinsHandler(5000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COINS_MIDDLE_PACK, StringComparison.Ordinal))
        {
            //Debug: pass processing of Task to give a coinins to a player from middle pack
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            //Calling on a handler what we gave a middle ammount of coinins
            BuyingCoinsHandler(15000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COINS_BIG_PACK, StringComparison.Ordinal))
        {
            //Debug: pass processing of Task to give a coinins to a player from big pack
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            //Calling on a handler what we gave a big ammount of coinins
            BuyingCoinsHandler(30000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NOADS, StringComparison.Ordinal))
        {
            //Debug: pass processing of Task to give a premial to a player (seting up a no ads true)
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            //Calling on a handler what we gave ads free
            BuyingNoadsHandler();
        }
        else
        {
            //Debug: error recognize produc
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        //Return: Processing complited!
        return PurchaseProcessingResult.Complete;
    }
    //Adding coinins after purchase something
    private void BuyingCoinsHandler(int coins)
    {
        //Activate the effect of 'a big tray with a coins'
        Instantiate(buyingCoinsParticleSystem, mainCanvas, false);
        //Playing a audio track what we gave coinins to a player
        buyingCoinsAudio.Play();
        //Calling method AddCoinins to give a coinins as a premium to a player included SaveLoadData
        SaveLoadData.instance.AddCoins(coins);
    }
    //After the purchase: no ads
    private void BuyingNoadsHandler()
    {
        //Activate the effect of the ads free purchase
        Instantiate(buyingFreeAdsParticleSystem, mainCanvas, false);
        //In our singeltone let will we canceled ads by this function
        SaveLoadData.instance.BuyAdsFree();
    }
    //Purchase failed
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // This logs the store-specific id, not definition.id, so the value can differ from the
        // PRODUCT_ constants.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }











}

/*
 * Sells one full-game unlock and four coin packs through Unity Purchasing. Start calls
 * InitializePurchasing, which registers the products under gameID-prefixed identifiers. The store
 * then calls OnInitialized, which stores the controller and extensions that BuyProductID and
 * RestorePurchases need. A purchase request goes to the store, which answers with ProcessPurchase
 * or OnPurchaseFailed. ProcessPurchase validates the receipt before unlocking the game or adding
 * coins through mDataManager, and status messages go to mUIShop.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager    instance;                   // Static instance, singleton.
    private IStoreController    controller;					// The Unity Purchasing system.
    private IExtensionProvider  extensions;					// The store-specific Purchasing subsystems.

    /// <summary>
    /// Coins added per pack in ProcessPurchase.
    /// </summary>
    public static int           _Coin_Pack_1 = 3000;            // DO NOT CHANGE THESE
    public static int           _Coin_Pack_2 = 10000;           // DO NOT CHANGE THESE
    public static int           _Coin_Pack_3 = 17500;           // DO NOT CHANGE THESE
    public static int           _Coin_Pack_4 = 40000;           // DO NOT CHANGE THESE
    
    /// <summary>
    /// Short identifiers passed to BuyProductID, which prefixes gameID and a dot to form the store
    /// identifier.
    /// </summary>
    public const string         FULL_GAME = "fullgame";        
    public const string         COIN_PACK_1 = "coinpack1";      
    public const string         COIN_PACK_2 = "coinpack2";      
    public const string         COIN_PACK_3 = "coinpack3";      
    public const string         COIN_PACK_4 = "coinpack4";

    /// <summary>
    /// Prefix for every product identifier registered in InitializePurchasing and matched in
    /// ProcessPurchase.
    /// </summary>
    private const string gameID = "com.dornelin.collegelacrosse2018";

    /// <summary>
    /// Time.time of the last accepted buy click; starting at -10 lets the first click pass, since
    /// Time.time minus -10 is at least 10.
    /// </summary>
    private float _Click_Protection_Timer = -10.0f;
    
    void Awake()
    {
        // The first instance wins; later ones leave the static reference unchanged.
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        InitializePurchasing();
    }


    public void InitializePurchasing()
    {
        // Skips a second registration once the store callback has supplied the controller and
        // extensions.
        if (IsInitialized()){

            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The full game is NonConsumable, so the store records it once per account; coin packs are
        // Consumable and can be bought repeatedly.
        builder.AddProduct(gameID + ".fullgame", ProductType.NonConsumable);
        builder.AddProduct(gameID + ".coinpack1", ProductType.Consumable);
        builder.AddProduct(gameID + ".coinpack2", ProductType.Consumable);
        builder.AddProduct(gameID + ".coinpack3", ProductType.Consumable);
        builder.AddProduct(gameID + ".coinpack4", ProductType.Consumable);

        // Asynchronous: the result arrives later in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both are set only in OnInitialized, so this stays false until the store is ready, and
        // also after initialization fails.
        return controller != null && extensions != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("IAP: Initialized successfully");
        this.controller = controller;
        this.extensions = extensions;
        if (MainMenuController.instance != null)
        {
            // Appends to the main menu text only when that menu exists in the loaded scene.
            MainMenuController.instance._Test_Info.text += "\nInitialized succesfull";
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public void BuyProductID(string productId)
    {
        // Ignores clicks within 10 s of the last accepted one: after a click at 20.0 s, a click at
        // 25.0 s gives 5.0, below 10, and is dropped.
        if (Time.time - _Click_Protection_Timer < 10.0f) // Going to prevent multiple clicks on the buy buttons
            return;
        // The timer is set before the checks below, so a rejected request also starts the
        // 10-second window.
        _Click_Protection_Timer = Time.time;

        if (productId == FULL_GAME && mDataManager.instance.IsGameBought())
            return;

        // Turns a short identifier such as "coinpack1" into the full identifier registered in
        // InitializePurchasing.
        productId = gameID + "." + productId;

        if (IsInitialized())
        {
            Product product = controller.products.WithID(productId);
            Debug.Log("Product is: " + product + " and is avail: " + (product != null && product.availableToPurchase));
            // A null product means the identifier was not registered; availableToPurchase reflects
            // what the store reported.
            if (product != null && product.availableToPurchase)
            {

                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives asynchronously through ProcessPurchase or OnPurchaseFailed.
                controller.InitiatePurchase(product);
            }
            else
            {

                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                mUIShop.instance.SetResponseMessage("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            mUIShop.instance.SetResponseMessage("BuyProductID FAIL. Not initialized");
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        bool validPurchase = true;
        
        // Checks the receipt against the Google Play and Apple tangle data and the app identifier;
        // Validate throws IAPSecurityException when the receipt fails.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        try
        {
            var result = validator.Validate(e.purchasedProduct.receipt);
            Debug.Log("Receipt is valid. Contents:");
        }
        catch (IAPSecurityException)
        {
            Debug.Log("Invalid receipt, not unlocking content");
            mUIShop.instance.SetResponseMessage("Invalid receipt, not unlocking content");
            validPurchase = false;
        }

        if(validPurchase)
        {

            // An identifier that matches no case falls through without changing any data.
            switch (e.purchasedProduct.definition.id)
            {
                case gameID + ".fullgame":
                    Debug.Log("Bought  Full Game!");
                    mDataManager.instance.SetGameBought(true);
                    mUIShop.instance.SetResponseMessage("Thank you!");
                    
                    break;
                
                case gameID + ".coinpack1":
                    Debug.Log("Bought Coin Pack 1!");
                    // Read-modify-write of the saved coins: 1200 saved plus pack 1 gives 4200.
                    mDataManager.instance.SetCoins( mDataManager.instance.GetCoins() + _Coin_Pack_1 );
                    mUIShop.instance.SetResponseMessage("Thank you!");
                    break;
                
                case gameID + ".coinpack2":
                    Debug.Log("Bought Coin Pack 2!");
                    mDataManager.instance.SetCoins( mDataManager.instance.GetCoins() + _Coin_Pack_2 );
                    mUIShop.instance.SetResponseMessage("Thank you!");
                    break;
                
                case gameID + ".coinpack3":
                    Debug.Log("Bought Coin Pack 3!");
                    mDataManager.instance.SetCoins( mDataManager.instance.GetCoins() + _Coin_Pack_3 );
                    mUIShop.instance.SetResponseMessage("Thank you!");
                    break;
                
                case gameID + ".coinpack4":
                    Debug.Log("Bought Coin Pack 4!");
                    mDataManager.instance.SetCoins( mDataManager.instance.GetCoins() + _Coin_Pack_4 );
                    mUIShop.instance.SetResponseMessage("Thank you!");
                    break;
            }
        }

        // Complete is returned whether or not the receipt passed, so the store treats the
        // transaction as finished and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product p, PurchaseFailureReason r)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", p.definition.storeSpecificId, r));
        mUIShop.instance.SetResponseMessage( string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", p.definition.storeSpecificId, r));
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore runs only on Apple platforms; on any other platform it just logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.tvOS)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = extensions.GetExtension<IAppleExtensions>();
            // OnTransactionsRestored only logs the success flag.
            apple.RestoreTransactions(OnTransactionsRestored);
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored " + success.ToString());
    }
}

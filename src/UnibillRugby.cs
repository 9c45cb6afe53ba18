/*
 * Wraps the Unibill purchase library for two products, remove-ads and unlock-all, and for
 * restoring purchases. Each enabled instance subscribes its handlers to Unibiller's static events,
 * and starts initialisation if the shared isInit is still false. onBillerReady sets isInit unless
 * the state is a critical error, and records whether billing is restricted. Purchase and restore
 * calls reach the store only once isInit is true; otherwise they show an alert and start
 * initialisation again. Results come back through the handlers, which hide the loading canvas,
 * store purchase flags in ObscuredPrefs and set the restore popup's texts.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using RGPlugins.Utilities;
using Unibill;
using UnityEngine;
using UnityEngine.UI;

public class UnibillRugby : MonoBehaviour {

	public MenuManagerScript menuManager;
    public Text restoreErrorText, restoreButtonText;
    public RestorePopUp restorePopUp;

    /// <summary>
    /// Because it is static, every instance shares this value and it survives scene loads. It is
    /// set only in onBillerReady.
    /// </summary>
    public static bool isInit = false;

    private CheckInternetConnection internetConnection;
    private SkinsUnlockChecker skinChecker;

    private PurchasableItem[] items;


    /// <summary>
    /// This is set when initialisation reports BILLING_RESTRICTED and cleared when it reports no
    /// errors. It decides which alert text the purchase and restore paths show.
    /// </summary>
    public static bool billingRestrictedError = false;

    void Awake() {
        internetConnection = FindObjectOfType<CheckInternetConnection>();
        skinChecker = FindObjectOfType<SkinsUnlockChecker>();
    }

    /// <summary>
    /// Handlers are added here and removed in OnDisable, so each enabled instance holds exactly one
    /// subscription and re-enabling does not handle events twice.
    /// </summary>
    void OnEnable() {
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onPurchaseDeferred += onDeferred;
        
        if (!isInit) {
			InitUnibill();
        }
    }

    void OnDisable() {
        Unibiller.onBillerReady -= onBillerReady;
        Unibiller.onTransactionsRestored -= onTransactionsRestored;
		Unibiller.onPurchaseFailed -= onFailed;
        Unibiller.onPurchaseCompleteEvent -= onPurchased;
        Unibiller.onPurchaseDeferred -= onDeferred;
    }

    private void InitUnibill() {
        // Without the inventory resource, the object disables itself, which runs OnDisable and
        // drops the handlers. isInit stays false.
        if (Resources.Load("unibillInventory.json") == null) {
            Debug.LogError("You must define your purchasable inventory within the inventory editor!");
            gameObject.SetActive(false);
            return;
        }

        Unibiller.Initialise(null);
    }

    private void onBillerReady(UnibillState state) {
        Debug.Log("onBillerReady:" + state);
        RGPluginsLogs.Log("####################### onBillerReady " + state);

        // If there are errors but none is BILLING_RESTRICTED, the flag keeps its earlier value;
        // only an empty error list clears it.
        if (Unibiller.Errors.Length > 0) {

            Debug.Log("UNIBILL INITIALIZE ERRORS: " + Unibiller.Errors.Length);
            RGPluginsLogs.Log("UNIBILL INITIALIZE ERRORS: " + Unibiller.Errors.Length);

            for (int i = 0; i < Unibiller.Errors.Length; i++) {
                Debug.Log("Error " + i + " : " + Unibiller.Errors[i]);

                if (Unibiller.Errors[i] == UnibillError.BILLING_RESTRICTED) {
                    Debug.Log("BILLING RESTRICTED ERROR");
                    RGPluginsLogs.Log("####################### BILLING RESTRICTED ERROR " + state);
                    billingRestrictedError = true;
                }
            }
        }
        else {
            billingRestrictedError = false;
        }

        // Any state other than CRITICAL_ERROR counts as initialised, even one that came with
        // errors.
        if (state != UnibillState.CRITICAL_ERROR) {
            isInit = true;

            foreach (var item in Unibiller.AllPurchasableItems) {
                if (item.AvailableToPurchase) {
                }
            }
        }
    }

    /// <summary>
    /// Success sets the button text to DONE, which makes the next RestorePurchases call close the
    /// popup instead of restoring again. Only success hides the loading canvas.
    /// </summary>
    private void onTransactionsRestored(bool success) {
        if (success) {
            Debug.Log("923 onTransactionsRestored = " + success);
            menuManager.HideLoadingIAPCanvas();

            restoreErrorText.text = "RESTORE\nSUCCESSFUL";
            restoreButtonText.text = "DONE";
            
        }
        else {
            if (billingRestrictedError) {
                UnityAndroidExtras.instance.alert("Restore failed. In-app purchases are disabled from the device settings. Please change the settings to purchase this item", "OK");
            }

            restoreErrorText.text = "RESTORE FAILED";
            restoreButtonText.text = "RETRY";
        }
    }

    /// <summary>
    /// Each product id is checked on its own. An id that matches neither check is only logged.
    /// </summary>
    private void onPurchased(PurchaseEvent e) { 
        RGPluginsLogs.Log("####################### onPurchased " + e);
		menuManager.HideLoadingIAPCanvas();

        if(e.PurchasedItem.Id == "com.seldetro.rugby.removeads") {
            ObscuredPrefs.SetBool("no_ads", true);
            // Save is called right after the flag is set, so it is written to storage at once.
            ObscuredPrefs.Save();
            Debug.Log("Ads successfully removed!");
            Debug.Log("#### Currency Code: " + e.PurchasedItem.isoCurrencySymbol + "  Product Id: " + e.PurchasedItem.Id + "   Currency Price: " + e.PurchasedItem.priceInLocalCurrency.ToString());
        }

        if (e.PurchasedItem.Id == "com.seldetro.rugby.unlockall") {
            ObscuredPrefs.SetBool("unlock_all", true);
            ObscuredPrefs.Save();
            // The shop rechecks only after unlock_all is stored and saved.
            ShopControllerScript.GetInstance().ReCheckAfterBuyingUnlockAll();
            ShopControllerScript.GetInstance().CheckUnlocksAfterBuying();
            Debug.Log("UNLOCK ALL SUCCESSFULLY BOUGHT!");
            Debug.Log("#### Currency Code: " + e.PurchasedItem.isoCurrencySymbol + "  Product Id: " + e.PurchasedItem.Id + "   Currency Price: " + e.PurchasedItem.priceInLocalCurrency.ToString());
        }

        RGPluginsLogs.Log("Purchase OK: " + e.PurchasedItem.Id);
        RGPluginsLogs.Log("Receipt: " + e.Receipt);
        RGPluginsLogs.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log("Receipt: " + e.Receipt);

        Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
    }

    /// <summary>
    /// A deferred purchase only hides the loading canvas and stores no flag.
    /// </summary>
    private void onDeferred(PurchasableItem item) {
		menuManager.HideLoadingIAPCanvas();
        Debug.Log("Purchase deferred blud: " + item.Id);
    }

    private void onFailed(PurchaseFailedEvent e) {
        RGPluginsLogs.Log("#######################PurchaseFailedEvent reason 1122222" +  e.Reason);
        menuManager.HideLoadingIAPCanvas();
        Debug.Log("Purchase failed: " + e.PurchasedItem.Id);
        Debug.Log(e.Reason);

        RGPluginsLogs.Log("#######################PurchaseFailedEvent reason " + e.Reason);
        RGPluginsLogs.Log("#######################Purchase failed: " + e.PurchasedItem.Id);

        // Only BillingUnavailable shows an alert; any other reason just hides the loading canvas
        // and logs.
        if (e.Reason == PurchaseFailureReason.BillingUnavailable) {
            UnityAndroidExtras.instance.alert("Purchase failed. In-app purchases are disabled from the device settings. Please change the settings to purchase this item", "OK");
        }
    }

    /// <summary>
    /// PurchaseUnlockAll follows the same pattern. Before initialisation, the alert text depends on
    /// billingRestrictedError from the last attempt, and initialisation starts again so a later tap
    /// can go through.
    /// </summary>
    public void PurchaseRemoveAds() {

        if (isInit) {
            menuManager.ShowLoadingIAPCanvas();
            Unibiller.initiatePurchase("com.seldetro.rugby.removeads", string.Empty);
        }
        else {
            if (billingRestrictedError) {
                UnityAndroidExtras.instance.alert("Purchase failed. In-app purchases are disabled from the device settings. Please change the settings to purchase this item", "OK");
            }
            else {
                UnityAndroidExtras.instance.alert("Purchase failed. Please check your network connection and try again", "OK");
            }

            // This tap never starts a purchase; its initialisation result arrives later through
            // onBillerReady.
            InitUnibill();
        }

    }

    public void PurchaseUnlockAll() {

        if (isInit) {
            menuManager.ShowLoadingIAPCanvas();
            Unibiller.initiatePurchase("com.seldetro.rugby.unlockall", string.Empty);
        }
        else {
            if (billingRestrictedError) {
                UnityAndroidExtras.instance.alert("Purchase failed. In-app purchases are disabled from the device settings. Please change the settings to purchase this item", "OK");
            }
            else {
                UnityAndroidExtras.instance.alert("Purchase failed. Please check your network connection and try again", "OK");
            }

            InitUnibill();
        }
    }

    /// <summary>
    /// The button text doubles as state: DONE closes the popup, and any other text starts a restore
    /// and shows WAIT until onTransactionsRestored replaces it.
    /// </summary>
    public void RestorePurchases() {

        if (isInit) {
            if (restoreButtonText.text == "DONE") {
                restorePopUp.HidePopUp();
            }
            else {
                restoreErrorText.text = "RESTORING...";
                restoreButtonText.text = "WAIT";
                Unibiller.restoreTransactions();
            }

        }
        else {
            // The texts show RESTORE FAILED right after this call, however initialisation turns
            // out, so the user presses RETRY once isInit is set.
            InitUnibill();

            if (billingRestrictedError) {
                UnityAndroidExtras.instance.alert("Restore failed. In-app purchases are disabled from the device settings. Please change the settings to purchase this item", "OK");
            }

            restoreErrorText.text = "RESTORE FAILED";
            restoreButtonText.text = "RETRY";
        }
    }
}

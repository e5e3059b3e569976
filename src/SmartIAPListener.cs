/*
 * Records in-app purchase results. One listener object survives scene loads and subscribes to the
 * SmartIAPAgent static events while it is enabled. For each known product identifier it sets an
 * ownership flag in PlayerPrefs and unlocks the matching catalogue entries. Both a completed
 * purchase and an owned-item report lead to UpdateSuccessfullIAP, which rewrites Dresses.xml and
 * Fabrics.xml in the persistent data folder and, inside a DesignStudio scene, refreshes the panels
 * that show locks. Completed and cancelled purchases also send the item's price to IAPEvents with
 * a status string. Most other events are only logged.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
/// <summary>
/// Awake starts SmartIAP and OnEnable wires the handlers, so an event raised before this component
/// is enabled is never handled here.
/// </summary>
public class SmartIAPListener : MonoBehaviour 
{
    private static Dictionary<string, int> storeGuess;
    private static Dictionary<string, int> androidStoreGuess;
    private static Dictionary<string, int> amazonStoreGuess;
    /// <summary>
    /// Gates the detailed logging in the handlers. Unlocking, PlayerPrefs writes and IAPEvents
    /// calls run whatever its value.
    /// </summary>
    bool _debug = true;

    /// <summary>
    /// Static, so it is shared by every instance and is never cleared. Once it is set, any later
    /// copy of this component destroys itself in Awake.
    /// </summary>
    static bool _instanceFound = false;

    /// <summary>
    /// Keeps a single listener. The first instance claims the flag, is kept across scene changes
    /// and starts SmartIAP. A duplicate removes its GameObject instead.
    /// </summary>
    void Awake()
    {
         if(_instanceFound==true)
         {
            Destroy (this.gameObject);
            // Destroy only takes effect at the end of the frame. Without this return, the
            // duplicate would go on to call DontDestroyOnLoad and SmartIAP.Instance as well.
            return;
          }
        _instanceFound = true;
        DontDestroyOnLoad(this);
        // Placed after the duplicate check, so only the surviving listener triggers SmartIAP's
        // creation.
        SmartIAP.Instance();
    }//Awake

    /// <summary>
    /// Every subscription here has a matching removal in OnDisable. Adding a handler here without
    /// removing it there would subscribe it again on each re-enable, so its events would be handled
    /// twice.
    /// </summary>
    void OnEnable() 
    {
        SmartIAPAgent.OnBillingSupported += OnBillingSupported;
        SmartIAPAgent.OnSubscriptionSupported += OnSubscriptionSupported;
        SmartIAPAgent.OnItemDataReady += OnItemDataReady;
        SmartIAPAgent.OnItemDataFailed += OnItemDataFailed;
        SmartIAPAgent.OnOwnedItemReported += OnOwnedItemReported;
        SmartIAPAgent.OnPurchaseCompleted += OnPurchaseCompleted;
        SmartIAPAgent.OnPurchaseFailed += OnPurchaseFailed;
        SmartIAPAgent.OnPurchaseCancelled += OnPurchaseCancelled;
        SmartIAPAgent.OnItemAlreadyOwned += OnItemAlreadyOwned;
        SmartIAPAgent.OnPurchaseCancelledByStore += OnPurchaseCancelledByStore;
        SmartIAPAgent.OnReceiptPosted += OnReceiptPosted;
        SmartIAPAgent.OnFailedToPostReceipt += OnFailedToPostReceipt;
        SmartIAPAgent.OnStoreDetected += OnStoreDetected;
        SmartIAPAgent.OnCompletedTransactionsRestored += OnCompletedTransactionsRestored;
        SmartIAPAgent.OnCompletedTransactionsFailedToRestore += OnCompletedTransactionsFailedToRestore;
    }//OnEnable

    /// <summary>
    /// A duplicate destroyed in Awake still receives OnEnable before its deferred destruction, so
    /// these removals are what stop it handling events alongside the surviving listener.
    /// </summary>
    void OnDisable() 
    {
        SmartIAPAgent.OnBillingSupported -= OnBillingSupported;
        SmartIAPAgent.OnSubscriptionSupported -= OnSubscriptionSupported;
        SmartIAPAgent.OnItemDataReady -= OnItemDataReady;
        SmartIAPAgent.OnItemDataFailed -= OnItemDataFailed;
        SmartIAPAgent.OnOwnedItemReported -= OnOwnedItemReported;
        SmartIAPAgent.OnPurchaseCompleted -= OnPurchaseCompleted;
        SmartIAPAgent.OnPurchaseFailed -= OnPurchaseFailed;
        SmartIAPAgent.OnPurchaseCancelled -= OnPurchaseCancelled;
        SmartIAPAgent.OnItemAlreadyOwned -= OnItemAlreadyOwned;
        SmartIAPAgent.OnPurchaseCancelledByStore -= OnPurchaseCancelledByStore;
        SmartIAPAgent.OnReceiptPosted -= OnReceiptPosted;
        SmartIAPAgent.OnFailedToPostReceipt -= OnFailedToPostReceipt;
        SmartIAPAgent.OnStoreDetected -= OnStoreDetected;
        SmartIAPAgent.OnCompletedTransactionsRestored -= OnCompletedTransactionsRestored;
        SmartIAPAgent.OnCompletedTransactionsFailedToRestore -= OnCompletedTransactionsFailedToRestore;
    }//OnDisable

    /// <summary>
    /// The support results are only logged and not stored, so no other code here depends on them.
    /// </summary>
    void OnBillingSupported(bool supported, string response){ 
            if(_debug)
            Debug.Log (this.GetType().ToString() + " - " + "OnBillingSupported: supported -> " + supported + ", response -> " + response);
    }//OnBillingSupported

    void OnSubscriptionSupported(bool supported, string response){ 
            if(_debug)
            Debug.Log (this.GetType().ToString() + " - " + "OnSubscriptionSupported: supported -> " + supported + ", response -> " + response);
    }//OnSubscriptionSupported

    /// <summary>
    /// The detected store type is only logged. Purchase handling below does not branch on it.
    /// </summary>
    void OnStoreDetected(SmartIAPStoreType store){

        if(_debug)
            Debug.Log (this.GetType().ToString() + " - " + "OnStoreDetected Fired. Detected Store -> " + store.ToString() );
    }//OnStoreDetected

    void OnItemDataReady(){ 
            if(_debug)
            Debug.Log (this.GetType().ToString() + " - " + "OnItemDataReady() Fired.");
    }//OnItemDataReady

    /// <summary>
    /// Failure to load item data is only logged. Prices read later through GetItemPrice come from
    /// SmartIAP regardless.
    /// </summary>
    void OnItemDataFailed(string err){ 
            if(_debug)
            Debug.Log (this.GetType().ToString() + " - " + "OnItemDataFailed Fired. Err -> " + err);
    }//OnItemDataFailed

    /// <summary>
    /// Handles ownership that the store reports for an item already bought. It uses the same
    /// PlayerPrefs key and iapId as OnPurchaseCompleted, but makes no IAPEvents call and does not
    /// call PuchaseDone, so the purchase screen is not notified. A SKU that matches no case changes
    /// nothing.
    /// </summary>
    void OnOwnedItemReported(string sku){ 
        if(_debug)
        Debug.Log (this.GetType().ToString() + " - " + "OnOwnedItemReported(" + sku + ") Fired.");

            // Each SKU maps to one PlayerPrefs flag and one iapId. For example, the sun pack sets
            // FunintheSun to 1 and unlocks the entries with iapId 5. The same pairs appear in
            // OnPurchaseCompleted, so a change to one switch needs the matching change in the
            // other.
            switch (sku) {

            case ("com.calvirel.fashionistas.heropack"):
                PlayerPrefs.SetInt ("HeroPack", 1);
                UpdateSuccessfullIAP(10);
                break;

            case ("com.calvirel.fashionistas.stylepack"):
                PlayerPrefs.SetInt ("stylePack", 1);
                UpdateSuccessfullIAP(2);
                break;

            case("com.calvirel.fashionistas.artsyfashionista"):
                PlayerPrefs.SetInt ("ArtsyFashionista", 1);
                UpdateSuccessfullIAP(8);                
                break;
            
            case ("com.calvirel.fashionistas.funinthesun"):
                PlayerPrefs.SetInt ("FunintheSun", 1);
                UpdateSuccessfullIAP(5);
                break;
            
            case("com.calvirel.fashionistas.redcarpetglam"):
                PlayerPrefs.SetInt ("RedCarpetGlam", 1);
                UpdateSuccessfullIAP(7);
                break;

            case ("com.calvirel.fashionistas.rockstarcool"):
                PlayerPrefs.SetInt ("RockStarCool", 1);
                UpdateSuccessfullIAP(4);
                break;

            case ("com.calvirel.fashionistas.sweetheart"):
                PlayerPrefs.SetInt ("Sweetheart", 1);
                UpdateSuccessfullIAP(3);
                break;

            // This identifier has no package-style prefix, so it matches only a product whose
            // identifier is exactly playwithcolor.
            case ("playwithcolor"):
                    PlayerPrefs.SetInt ("playwithcolor", 1);
                UpdateSuccessfullIAP(1);
                break;

            // The bundle sets every individual pack flag as well, so each single-pack key reads 1.
            // It passes iapId 9, which UpdateSuccessfullIAP treats as matching every entry
            // whatever its own id.
            case ("com.calvirel.fashionistas.allcollections"):
                    
                    PlayerPrefs.SetInt ("AllCollections", 1);    
                    PlayerPrefs.SetInt ("playwithcolor", 1);
                    PlayerPrefs.SetInt ("Sweetheart", 1);
                    PlayerPrefs.SetInt ("RockStarCool", 1);
                    PlayerPrefs.SetInt ("RedCarpetGlam", 1);
                    PlayerPrefs.SetInt ("FunintheSun", 1);
                    PlayerPrefs.SetInt ("ArtsyFashionista", 1);
                    PlayerPrefs.SetInt ("stylePack", 1);
                    PlayerPrefs.SetInt ("HeroPack", 1);
                    UpdateSuccessfullIAP(9);
                break;


            }


            
    }//OnOwnedItemReported

    /// <summary>
    /// Handles a fresh purchase. The full receipt is dumped only when _debug is set. Each known SKU
    /// then has its price reported as completed, its flag set and its content unlocked, in that
    /// order.
    /// </summary>
    void OnPurchaseCompleted(SmartIAPReceipt receipt){ 
        
            if(_debug)
            Debug.Log (
                        this.GetType().ToString() + " - " + "OnPurchaseCompleted Fired.\n" +
                        "{\n" + 
                        "  sku -> " + receipt.sku + ", \n" + 
                        "  purchaseTime -> " + receipt.purchaseTime + ", \n" + 
                        "  orderId -> " + receipt.orderId + ", \n" + 
                        "  purchaseToken -> " + receipt.purchaseToken + ", \n" + 
                        "  purchaseState -> " + receipt.purchaseState + ", \n" + 
                        "  packageName -> " + receipt.packageName + ", \n" + 
                        "  originalJson -> " + receipt.originalJson + ", \n" + 
                        "  developerPayload -> " + receipt.developerPayload + ", \n" + 
                        "  data -> " + receipt.data + "\n" +
                        "}\n"
            );
            // An unmatched SKU skips every case but still reaches PuchaseDone at the end.
            string hiho=receipt.sku;
            Debug.Log(string.Empty+hiho);


        switch (hiho) {

            case ("com.calvirel.fashionistas.heropack"):
                Debug.Log("packhero");
                // The price is read from SmartIAP's item data for the SKU, not from the receipt.
                float c5=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.heropack");
                    Upsight.instance.IAPEvents("HeroPack",c5,"completed");
            PlayerPrefs.SetInt ("HeroPack", 1);
                UpdateSuccessfullIAP(10);
                break;

            case ("com.calvirel.fashionistas.stylepack"):
                Debug.Log("packstyle");
                float c6=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.stylepack");

                Upsight.instance.IAPEvents("stylePack",c6,"completed");
            PlayerPrefs.SetInt ("stylePack", 1);
                UpdateSuccessfullIAP(2);

                break;

            case("com.calvirel.fashionistas.artsyfashionista"):
                Debug.Log("packArtsy");
                float c=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.artsyfashionista");
                Upsight.instance.IAPEvents("ArtsyFashionista",c,"completed");

                PlayerPrefs.SetInt ("ArtsyFashionista", 1);
                UpdateSuccessfullIAP(8);
                break;

            case ("com.calvirel.fashionistas.funinthesun"):
                float c1=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.funinthesun");
                Upsight.instance.IAPEvents("FunintheSun",c1,"completed");

            PlayerPrefs.SetInt ("FunintheSun", 1);
                UpdateSuccessfullIAP(5);
                break;

            case("com.calvirel.fashionistas.redcarpetglam"):
                float c2=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.redcarpetglam");
                Upsight.instance.IAPEvents("RedCarpetGlam",c2,"completed");

                PlayerPrefs.SetInt ("RedCarpetGlam", 1);
                UpdateSuccessfullIAP(7);
                break;

            case ("com.calvirel.fashionistas.rockstarcool"):
                float c3=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.rockstarcool");
                Upsight.instance.IAPEvents("RockStarCool",c3,"completed");

            PlayerPrefs.SetInt ("RockStarCool", 1);
                UpdateSuccessfullIAP(4);
                break;

            case ("com.calvirel.fashionistas.sweetheart"):
                float c4=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.sweetheart");
                Upsight.instance.IAPEvents("Sweetheart",c4,"completed");

                PlayerPrefs.SetInt ("Sweetheart", 1);
                UpdateSuccessfullIAP(3);
                break;

            case ("playwithcolor"):
                float c7=SmartIAP.Instance ().GetItemPrice ("playwithcolor");
                Upsight.instance.IAPEvents("playwithcolor",c7,"completed");

                    PlayerPrefs.SetInt ("playwithcolor", 1);
                UpdateSuccessfullIAP(1);
                break;

            // The bundle is reported once under AllCollections rather than once per included pack.
            case ("com.calvirel.fashionistas.allcollections"):
                float c8=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.allcollections");
                Upsight.instance.IAPEvents("AllCollections",c8,"completed");
                     
                    PlayerPrefs.SetInt ("AllCollections", 1);    
                    PlayerPrefs.SetInt ("playwithcolor", 1);
                    PlayerPrefs.SetInt ("Sweetheart", 1);
                    PlayerPrefs.SetInt ("RockStarCool", 1);
                    PlayerPrefs.SetInt ("RedCarpetGlam", 1);
                    PlayerPrefs.SetInt ("FunintheSun", 1);
                    PlayerPrefs.SetInt ("ArtsyFashionista", 1);
                    PlayerPrefs.SetInt ("stylePack", 1);
                    PlayerPrefs.SetInt ("HeroPack", 1);
                    UpdateSuccessfullIAP(9);
                break;

            }
        // Runs after every receipt, matched or not, and only after UpdateSuccessfullIAP has
        // finished saving both XML files.
        PurchaseItems.instance.PuchaseDone ();

    }//OnPurchaseCompleted

    /// <summary>
    /// A failed purchase is only logged. No flag, file or IAPEvents state changes.
    /// </summary>
    void OnPurchaseFailed(string sku, string err){ 
            if(_debug)
            Debug.Log (this.GetType().ToString() + " - " + "OnPurchaseFailed Fired. sku -> " + sku + ", err -> " + err);
    }//OnPurchaseFailed

    /// <summary>
    /// Only reports the cancellation, with the item's price and the status canceled. No PlayerPrefs
    /// or XML state changes, and unknown SKUs are ignored.
    /// </summary>
    void OnPurchaseCancelled(string sku){ 
        if(_debug)
        Debug.Log (this.GetType().ToString() + " - " + "OnPurchaseCancelled Fired. sku -> " + sku);


            switch (sku) {

            case ("com.calvirel.fashionistas.heropack"):
                        float c5=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.heropack");
                    Upsight.instance.IAPEvents("HeroPack",c5,"canceled");
                break;

            case ("com.calvirel.fashionistas.stylepack"):
                        float c6=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.stylepack");

                    Upsight.instance.IAPEvents("stylePack",c6,"canceled");
                break;

            case("com.calvirel.fashionistas.artsyfashionista"):
                        float c=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.artsyfashionista");
                    Upsight.instance.IAPEvents("ArtsyFashionista",c,"canceled");


                break;

            case ("com.calvirel.fashionistas.funinthesun"):
                        float c1=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.funinthesun");
                    Upsight.instance.IAPEvents("FunintheSun",c1,"canceled");
                break;

            case("com.calvirel.fashionistas.redcarpetglam"):
                        float c2=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.redcarpetglam");
                    Upsight.instance.IAPEvents("RedCarpetGlam",c2,"canceled");
                break;

            case ("com.calvirel.fashionistas.rockstarcool"):
                        float c3=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.rockstarcool");
                    Upsight.instance.IAPEvents("RockStarCool",c3,"canceled");
                break;

            case ("com.calvirel.fashionistas.sweetheart"):
                        float c4=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.sweetheart");
                    Upsight.instance.IAPEvents("Sweetheart",c4,"canceled");
                break;

            case ("playwithcolor"):
                        float c7=SmartIAP.Instance ().GetItemPrice ("playwithcolor");
                    Upsight.instance.IAPEvents("playwithcolor",c7,"canceled");
                break;

            // As with a completed purchase, the bundle is reported under the single AllCollections
            // name.
            case ("com.calvirel.fashionistas.allcollections"):
                        float c8=SmartIAP.Instance ().GetItemPrice ("com.calvirel.fashionistas.allcollections");
                    Upsight.instance.IAPEvents("AllCollections",c8,"canceled");
                break;
        


        }
             
    }//OnPurchaseCancelled

    /// <summary>
    /// An already-owned notice does not unlock anything here. Unlocking happens only through the
    /// completed and owned-item handlers.
    /// </summary>
    void OnItemAlreadyOwned(string sku){ 
        if(_debug)
        Debug.Log (this.GetType().ToString() + " - " + "OnItemAlreadyOwned(" + sku + ") Fired.");
    }//OnItemAlreadyOwned

    void OnPurchaseCancelledByStore(string sku){ 
            if(_debug)
            Debug.Log (this.GetType().ToString() + " - " + "OnPurchaseCancelledByStore: sku -> " + sku);
    }//OnPurchaseCancelledByStore

    /// <summary>
    /// The receipt server's response is only logged. No purchase state depends on it.
    /// </summary>
    void OnReceiptPosted(string response) 
    {
        if (_debug)
            Debug.Log(this.GetType().ToString() + " - " + "OnReceiptPosted Fired. Server Response: " + response);
    }

    void OnFailedToPostReceipt(string err) 
    {
        if (_debug)
            Debug.Log(this.GetType().ToString() + " - " + "OnFailedToPostReceipt Fired. Err: " + err);
    }

    /// <summary>
    /// Restore results are always logged, but the success message is shown only while the home
    /// scene is loaded. In any other scene no message is shown.
    /// </summary>
    void OnCompletedTransactionsRestored()
    {
        if (_debug)
            Debug.Log(this.GetType().ToString() + " - " + "OnCompletedTransactionsRestored() Fired.");
        if (Application.loadedLevelName == Helper.HomeScene)
            PurchaseItems.instance.ShowRestoreSuccessful();
    }

    /// <summary>
    /// A failed restore is only logged, with no message shown in any scene.
    /// </summary>
    void OnCompletedTransactionsFailedToRestore(string err)
    {
        if (_debug)
            Debug.Log(this.GetType().ToString() + " - " + "OnCompletedTransactionsFailedToRestore Fired. err -> " + err);

    }

    /// <summary>
    /// Unlocks the catalogue entries tied to one purchase. It loads Dresses.xml, clears locked on
    /// each entry in the nine arrays whose iapId matches, and saves the file, then repeats this for
    /// Fabrics.xml. With iapId 5 only entries having iapId 5 unlock; with 9 every entry does. Both
    /// files must already exist, because the StreamReader throws on a missing file. If Dresses.xml
    /// is missing, Fabrics.xml is left untouched.
    /// </summary>
    void UpdateSuccessfullIAP(int iapId)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(AllDresses));
        TextReader reader = new StreamReader(Application.persistentDataPath + "/Dresses.xml");
        var result = (AllDresses)serializer.Deserialize(reader);
        // Closed before the same path is reopened for writing below. By now the whole document is
        // in memory.
        reader.Close();
        // The nine loops apply the same rule to each array of AllDresses. A new array added there
        // needs its own loop here, or its entries stay locked.
        for (int i = 0; i < result.Accessories.Length; i++)
        {
            if (result.Accessories[i].iapId == iapId||iapId==9)
            {
                result.Accessories[i].locked = false;
            }
        }

        for (int i = 0; i < result.LongBottoms.Length; i++)
        {
            if (result.LongBottoms[i].iapId == iapId||iapId==9)
            {
                result.LongBottoms[i].locked = false;
            }
        }

        for (int i = 0; i < result.LongTops.Length; i++)
        {
            if (result.LongTops[i].iapId == iapId||iapId==9)
            {
                result.LongTops[i].locked = false;
            }
        }

        for (int i = 0; i < result.LongShoes.Length; i++)
        {
            if (result.LongShoes[i].iapId == iapId||iapId==9)
            {
                result.LongShoes[i].locked = false;
            }
        }

        for (int i = 0; i < result.MediumTops.Length; i++)
        {
            if (result.MediumTops[i].iapId == iapId||iapId==9)
            {
                result.MediumTops[i].locked = false;
            }
        }


        for (int i = 0; i < result.ShortBottoms.Length; i++)
        {
            if (result.ShortBottoms[i].iapId == iapId||iapId==9)
            {
                result.ShortBottoms[i].locked = false;
            }
        }

        for (int i = 0; i < result.ShortShoes.Length; i++)
        {
            if (result.ShortShoes[i].iapId == iapId||iapId==9)
            {
                result.ShortShoes[i].locked = false;
            }
        }


        for (int i = 0; i < result.ShortTops.Length; i++)
        {
            if (result.ShortTops[i].iapId == iapId||iapId==9)
            {
                result.ShortTops[i].locked = false;
            }
        }

        for (int i = 0; i < result.Necklace.Length; i++)
        {
            if (result.Necklace[i].iapId == iapId||iapId==9)
            {
                result.Necklace[i].locked = false;
            }
        }

        // The StreamWriter overwrites the existing file, so the saved XML holds exactly the
        // deserialized entries with their updated locked values.
        TextWriter textWriter = new StreamWriter(Application.persistentDataPath + "/Dresses.xml");
        serializer.Serialize(textWriter, result);
        textWriter.Close();


        // Fabric entries use the member names IAPID and Locked but follow the same rule, including
        // 9 unlocking all of them.
        serializer = new XmlSerializer(typeof(AllFabrics));
        reader = new StreamReader(Application.persistentDataPath + "/Fabrics.xml");
        var result1 = (AllFabrics)serializer.Deserialize(reader);
        reader.Close();
        for (int i = 0; i < result1.FabricItems.Length; i++)
        {
            if (result1.FabricItems[i].IAPID == iapId||iapId==9)
            {
                result1.FabricItems[i].Locked = false;
            }
        }

        textWriter = new StreamWriter(Application.persistentDataPath + "/Fabrics.xml");
        serializer.Serialize(textWriter, result1);
        textWriter.Close();

        string levelName = Application.loadedLevelName;

        // The refresh runs only in scenes whose name starts with DesignStudio, and only after both
        // files have been saved.
        if (levelName.StartsWith("DesignStudio"))
        {
            // Instance must be set in these scenes, because it is dereferenced before the active
            // check. An inactive layout is not rebuilt.
            GameObject layoutObject = CreateLayoutWithSprites.Instance.gameObject;
            if (layoutObject.activeInHierarchy)
                layoutObject.transform.GetComponent<CreateLayoutWithSprites>().CreateLayout();
            // These two refresh steps run in every DesignStudio scene, whether or not the layout
            // was rebuilt.
            PatternPanelAnimations.Instance.LoadXMLData();
            UpdateColorsAndFabricLocks.Instance.UpdateItemLocks();
        }

    }

}//class

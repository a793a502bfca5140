/*
 * Keeps a single persistent object that starts the AppsFlyer SDK and reports in-app purchases and
 * ad taps to it as named events with string parameter maps. Other code reaches it through the
 * static Instance set in Awake.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;

public class AppsFlyerManager : MonoBehaviour
{
    private bool _tokenSent;

    public static AppsFlyerManager Instance { get; private set; }
        
    private void Awake()
    {
        // The first instance wins and later copies destroy their own game object, so Instance
        // never points to a destroyed duplicate.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        // Keeps the manager alive across scene loads, so one SDK session serves the whole game.
        DontDestroyOnLoad(gameObject);
    }


    private void Start()
    {
        Debug.Log("AppsFlyer start");
        // Key and app id are set before init is called.
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_ID");
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
    }


    public void TrackIAP(Product product)
    {
        // Revenue uses the invariant culture, so a price prints as 0.99 and not 0,99 on devices
        // with a comma decimal locale.
        var eventValues = new Dictionary<string, string>
        {
            { "af_id", product.definition.storeSpecificId },
            { "af_currency", product.metadata.isoCurrencyCode },
            { "af_revenue", product.metadata.localizedPrice.ToString(CultureInfo.InvariantCulture) },
            { "af_quantity", "1" }
        };

        Debug.Log("AppsFlyer TrackIAP (af_purchase) " +
                  "\naf_id : " + eventValues["af_id"] +
                  "\naf_currency : " + eventValues["af_currency"] +
                  "\naf_revenue : " + eventValues["af_revenue"] +
                  "\naf_quantity : " + eventValues["af_quantity"]);

        AppsFlyer.trackRichEvent("af_purchase", eventValues);
    }


    public void TrackAdTap(string reason)
    {
        Debug.Log("AppsFlyer TrackAdTap (ad_tap; reason: " + reason + ")");
        AppsFlyer.trackRichEvent("ad_tap", new Dictionary<string, string>
        {
            { "reason", reason }
        });
    }
}

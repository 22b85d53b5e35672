/*
 * Sends gameplay analytics events to Amplitude through an AmplitudeController that Start creates
 * via Init. Each public Fire method that reports an event builds a new dictionary in the shared
 * data field, keyed by DataIds member names. It then hands that dictionary to FireEvent with an
 * EventType, whose name becomes the event name. Other code reaches the component through the
 * static instance property, which finds it in the scene on first use.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class ManagerAnalytics : MonoBehaviour
{
    /// <summary>
    /// Member names are sent as event names through ToString, so renaming one changes what
    /// analytics records.
    /// </summary>
    public enum EventType
    {
        IAP_purchase,
        start_app,
        start_game,
        car_unlocked,
        blueprint_found,
        challenge_start,
        challenge_ends,
        back_to_menu,
        zone_changed,
        photo_mode,
        customization,
        retention_claim,
        revenue,
        rewarded_video,
        IAP_clicked,
        countryIP
    }

    /// <summary>
    /// Member names become the property keys in event data through ToString, so renaming one
    /// changes the recorded key.
    /// </summary>
    public enum DataIds
    {
        game_mode,
        car_id,
        unlock_type,
        blueprint_id,
        zone,
        jump_button,
        challenge_id,
        challenge_type,
        time,
        result,
        zone_to,
        zone_from,
        location,
        adplacement,
        currency_type,
        type,
        value,
        placement,
        item,
        server_result,
        server
    }

    public enum AnalyticsPlatform
    {
        AMPLITUDE = 0,
        GAME_ANALYTICS = 1
    }
    public bool tier1User = false; //Is im a tier 1 user?

    /// <summary>
    /// Cache for the instance property; it stays null until that property first finds a component.
    /// </summary>
    private static ManagerAnalytics _instance; //Not sure about that "Instance" word...Vorlon style.

    [HideInInspector]
    public string userCountry = string.Empty;
    AmplitudeController amplitudeController;

    public GameObject gameAnalyticsObject;


    /// <summary>
    /// Shared by all Fire methods and replaced by a new dictionary on each call, so an event never
    /// carries another event's keys.
    /// </summary>
    private Dictionary<string, object> data;

    private int urlIndex;

    private string[] urls = new string[] { "https://extreme-ip-lookup.com/json", "http://geoip.nekudo.com/api", "https://ip.nf/me.json", "http://ip-api.com/json" };

    public static ManagerAnalytics instance
    {
        get
        {
            // Searches only while the cache is null; if no component exists, the getter returns
            // null and searches again on the next access.
            if(_instance == null)
            {
                _instance = (ManagerAnalytics)FindObjectOfType(typeof(ManagerAnalytics));
            }

            return _instance;
        }
    }

    void Start()
    {
        // Init must run before any Fire method that sends data, since FireEvent uses
        // amplitudeController.
        Init();
    }


    #region GDPR.RELATED
    public void CoppaRequest()
    {

    }
    #endregion


    #region EVENTS

    public void Init()
    {
        // Each call replaces the controller with a new one.
        amplitudeController = new AmplitudeController();
    }

    public void FireStartApp()
    {

    }

    public void FireStartGame(string carID, string gameMode)
    {
    }

    /// <summary>
    /// For example, FireCarUnlocked("c1", "free_user") sends car_unlocked with car_id c1 and
    /// unlock_type free_user.
    /// </summary>
    public void FireCarUnlocked(string carID, string unlockType)    // free_user/premium_user
    {
        data = new Dictionary<string, object>();
        // Dictionary.Add throws on a repeated key, so each DataIds key is added once per event.
        data.Add(DataIds.car_id.ToString(), carID);
        data.Add(DataIds.unlock_type.ToString(), unlockType);
        FireEvent(EventType.car_unlocked, data, true);
    }

    public void FireBlueprintFound(string blueprintID, string carID, string zone, string gameMode, string jumpButton) 
    {
    }

    public void FireChallengeStart(string challengeID, string challengeType, string carId, string zone)
    {
    }

    public void FireChallengeEnds(string challengeID, string time, string challengeType, string carId, string zone, string result)//sucess/fail
    {
    }

    public void FireIAPPurchased(string productID, double realPrice, string receipt, string receiptSignature)
    {
    }
        
    public void FireZoneChanged(string zoneTo, string zoneFrom)
    {
    }

    public void FireRetentionClaim(string type, string value)   // Cuando el jugador reclama
    {
    }

    public void FireBackToMenu(string gameMode, string carID, string zone)
    {
    }

    public void FirePhotoMode(string carID, string location, string zone)
    {
        data = new Dictionary<string, object>();
        data.Add(DataIds.car_id.ToString(), carID);
        data.Add(DataIds.location.ToString(), location);
        data.Add(DataIds.zone.ToString(), zone);
        FireEvent(EventType.photo_mode, data, true);
    }

    public void FireCustomization(string carID, string currencyType) // gold/mtx
    {
        data = new Dictionary<string, object>();
        data.Add(DataIds.car_id.ToString(), carID);
        data.Add(DataIds.currency_type.ToString(), currencyType);
        FireEvent(EventType.customization, data, true);
    }

    public void FireRewardedVideo(string adplacement)
    {
        data = new Dictionary<string, object>();
        data.Add(DataIds.adplacement.ToString(), adplacement);
        // Sends a single key, adplacement.
        FireEvent(EventType.rewarded_video, data, true);
    }

    public void FireIAPClicked(string item, string placement) // cuando se clicka en un item, se envía item y placement
    {
        data = new Dictionary<string, object>();
        data.Add(DataIds.item.ToString(), item);
        data.Add(DataIds.placement.ToString(), placement);
        FireEvent(EventType.IAP_clicked, data, true);
    }

    public void FireGetIpCountry(string result, string server)
    {
    }

    private void FireEvent(EventType eventType, bool amplitude)
    {
    }

    /// <summary>
    /// Sends only when amplitude is true; with false, the data is dropped.
    /// </summary>
    private void FireEvent(EventType eventType, Dictionary<string, object> dictData, bool amplitude)
    {
        if (amplitude)
        {
            // Throws if Init has not run, because amplitudeController is still null.
            amplitudeController.LogEvent(eventType.ToString(), dictData);
        }
    }

    private void FireGAEvent(EventType eventType, Dictionary<string, object> dictData)
    {
    }

    private void FireRevenueEvent(string productID, double realPrice, string receipt, string receiptSignature, Dictionary<string, object> dictData, bool amplitude)
    {
    }

    #endregion

    #region COUNTRY_REQUEST
    private void Request()
    {
    }

    IEnumerator CheckUrl(string url)
    {
        yield break;
    }

    private void ParseIPJson(string json)
    {

    }

    private void CheckCountry()
    {
    }
    #endregion
}

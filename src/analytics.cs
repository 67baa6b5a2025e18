/*
 * Wraps the Swrve SDK in static methods so any script can send analytics without holding a
 * reference. Awake copies the Inspector object into static fields and fetches its SwrveComponent.
 * Outside the editor it sets the app version, the three listeners, the game id and the key, and
 * sets swrveActive. In the editor it leaves swrveActive false and returns. The static methods that
 * use the SDK check swrveActive first, and setup starts the session, so it must follow Awake.
 * CustomMessageListener reaches back into the analytics instance to clear UIEnabled while a
 * message is on screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Swrve;
using Swrve.Messaging;


[Serializable]
public class analytics : MonoBehaviour
{
    public GameObject _swrveGameObject;
    
    [NonSerialized]
    public static GameObject swrveGameObject;
    [NonSerialized]
    public static SwrveComponent swrveComponent_obj;
    [NonSerialized]
    public static bool swrveActive;
    public bool UIEnabled;
    
	public analytics()
	{
		UIEnabled = true;
	}

    public void Awake()
    {
        swrveGameObject = _swrveGameObject;
        swrveComponent_obj = (SwrveComponent)swrveGameObject.GetComponent("SwrveComponent");

        // Returning here leaves the SDK unconfigured, which is why each wrapper checks
        // swrveActive.
        if (Application.isEditor)
        {
            //Swrve tracking is not required in the editor
            swrveActive = false;
            print("Swrve: Ignoring events in editor mode");
            return;
        }
        else
        {
            swrveActive = true;
            //Set variables and start Swrve SDK (after this, stats will be delivered to the Swrve dashboard!)
            swrveComponent_obj.Config.AppVersion = coreController.version.ToString();
            swrveComponent_obj.SDK.GlobalMessageListener = new CustomMessageListener(this);
            swrveComponent_obj.SDK.GlobalCustomButtonListener = new CustomButtonListener();
            swrveComponent_obj.SDK.PushNotificationListener = new CustomPushNotificationListener();
            swrveComponent_obj.GameId = 0; //Swrve app id
            swrveComponent_obj.ApiKey = "YOUR_SWRVE_API_KEY";
        }
        
    }
    
    /// <summary>
    /// Starts the SDK session, so Awake must have configured the component first.
    /// </summary>
    public static void setup()
    {
        if (!swrveActive) return;
        swrveComponent_obj.SDK.SessionStart();
    }
    
    /// <summary>
    /// A val of -1 or an empty str means that field is left out, so the four branches add neither,
    /// only str, only val, or both. The best and last scores are then always added. Example:
    /// trackEvent("level:end", -1, "win") sends event level.end with str=win, best_score and
    /// last_score.
    /// </summary>
    public static void trackEvent(string eventName, float val, string str)
    {
        if (!swrveActive) return;
        var eventPayload = new Dictionary<string, string>();

        if (val == -1 && str == string.Empty)
        {
            //do nothing, don't add anything to the payload
        }
        else if (val == -1 && str != string.Empty)
        {
            eventPayload.Add("str", str);
        }
        else if (val != -1 && str == string.Empty)
        {
            eventPayload.Add("val", val.ToString());
        }
        else
        {
            eventPayload.Add("str", str);
            eventPayload.Add("val", val.ToString());
        }
        int charLimit = 32;

        eventPayload.Add("best_score", string.Empty + coreController.numPassedBest);
        eventPayload.Add("last_score", string.Empty + coreController.numPassed);

        string eventNameNew = eventName.Replace(":", ".");

        // A long name only logs a warning and is still sent in full.
        if (eventNameNew.Length > charLimit) print("WARNING: Swrve event name is too long: " + eventNameNew);

        //track an event with payload
        swrveComponent_obj.SDK.NamedEvent(eventNameNew, eventPayload);

    }
    
    public static void trackUserUpdate(string eventName, string val)
    {
        if (!swrveActive) return;
        var userPayload = new Dictionary<string, string>();

        // Each call sends one property, keyed by eventName.
        userPayload.Add(eventName, val);
        //Update user profile through the SDK
        swrveComponent_obj.SDK.UserUpdate(userPayload);
    }
    
    public static void trackUserIAPAndroid(string productID, double productPrice, string productCurrency, string purchaseData, string dataSignature)
    {
        if (!swrveActive) return;
        //Send Android IAP event to Swrve using SwrveSDK methods
        swrveComponent_obj.SDK.IapGooglePlay(productID, productPrice, productCurrency, purchaseData, dataSignature);
    }
    
    public static void trackUserIAPIOS(int quantity, string productID, double productPrice, string productCurrency, string receipt)
    {
        if (!swrveActive)
        {
            return;
        }
    }
    
    /// <summary>
    /// SDK exceptions are logged and the default kept, and any result of zero or less is also
    /// replaced by the default. Example: with a default of 5, a stored -2 returns 5 and a stored 3
    /// returns 3.
    /// </summary>
    public static float getResourceAttributeValue(string uuid, string attributeName, float defaultValue)
    {
        if (!swrveActive) return defaultValue;
        var attributeValue = defaultValue;
        try
        {
            attributeValue = swrveComponent_obj.SDK.ResourceManager.GetResourceAttribute<float>(uuid, attributeName, defaultValue);
        }
        catch (Exception e)
        {
            UnityEngine.MonoBehaviour.print("Error getting resource attribure value");
        }


        return (attributeValue == null || attributeValue <= 0) ? defaultValue : attributeValue;
    }
    
    public static void setCurrencyGiven(string givenCurrency, double amount)
    {
        if (!swrveActive) return;
        swrveComponent_obj.SDK.CurrencyGiven(givenCurrency, amount);
    }
    
    public static void trackAndroidMonetization(int storeID)
    {
    }
    
}


/// <summary>
/// Only logs the custom action string of a pressed message button.
/// </summary>
[Serializable]
class CustomButtonListener : ISwrveCustomButtonListener
{


	public CustomButtonListener()
	{
	}

    public virtual void OnAction(string customAction)
    {
        Debug.Log("Custom action triggered " + customAction);
    }
}
/// <summary>
/// UIEnabled on the owning analytics instance is false from OnShow until OnDismiss.
/// </summary>
[Serializable]
class CustomMessageListener : ISwrveMessageListener
{

    public analytics container;

    public CustomMessageListener(analytics container)
    {
        this.container = container;
    }

    public virtual void OnShow(SwrveMessageFormat format)
    {
        container.UIEnabled = false;
    }

    public virtual void OnShowing(SwrveMessageFormat format)
    {
    }

    public virtual void OnDismiss(SwrveMessageFormat format)
    {
        container.UIEnabled = true;
    }
}
[Serializable]
public class CustomPushNotificationListener : ISwrvePushNotificationListener
{

	public CustomPushNotificationListener()
	{
	}

    public virtual void OnNotificationReceived(Dictionary<string, object> notificationJson)
    {
    }

    public virtual void OnOpenedFromPushNotification(Dictionary<string, object> notificationJson)
    {
    }

    /// <summary>
    /// Logs a marker line, and only when the payload has a Test key.
    /// </summary>
    public virtual void OnRecive(Dictionary<string, object> notificationJson)
    {
        if (notificationJson.ContainsKey("Test"))
        {
            Debug.Log("========Inside Contain keys======");
        }
    }
}

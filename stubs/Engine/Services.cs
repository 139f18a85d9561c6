// Stand-ins for the outside services the scripts call: the ad network (AudienceNetwork rewarded video),
// push notifications (OneSignal) and the in-app web view (UniWebView). None of them can be had here; each
// records what was asked through the runner's reports.
using System;
using EngineHost;
using UnityEngine;
using UnityEngine.Networking;

namespace AudienceNetwork
{
    public static class AudienceNetworkAds
    {
        public static void Initialize() { Runner.Report("ads: initialized"); }
    }

    /// <summary>A rewarded video that always loads; Show plays it to the end and closes it.</summary>
    public class RewardedVideoAd : IDisposable
    {
        public delegate void Callback();
        public delegate void ErrorCallback(string error);
        public Callback RewardedVideoAdDidLoad, RewardedVideoAdWillLogImpression, RewardedVideoAdDidClick,
            RewardedVideoAdComplete, RewardedVideoAdDidFail, RewardedVideoAdDidClose, RewardedVideoAdActivityDestroyed;
        public ErrorCallback RewardedVideoAdDidFailWithError;
        readonly string placementId;

        public RewardedVideoAd(string placementId) { this.placementId = placementId; }
        public void Register(GameObject gameObject) { }
        public void LoadAd() { RewardedVideoAdDidLoad?.Invoke(); }
        public bool Show()
        {
            Runner.Report("ads: rewarded video shown");
            RewardedVideoAdWillLogImpression?.Invoke();
            RewardedVideoAdComplete?.Invoke();
            RewardedVideoAdDidClose?.Invoke();
            return true;
        }
        public void Dispose() { }
    }
}

public class OSNotificationOpenedResult { }

/// <summary>Push notifications: records the start-up call.</summary>
public static class OneSignal
{
    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public static OSInFocusDisplayOption inFocusDisplayType;

    public class Builder
    {
        public Builder HandleNotificationOpened(NotificationOpened handler) { return this; }
        public void EndInit() { Runner.Report("push: initialized"); }
    }

    public static Builder StartInit(string appId, string googleProjectNumber) { return new Builder(); }
}

/// <summary>The in-app web view: done() opens the page the web script put in web.url (the payment page).</summary>
public class UniWebView : MonoBehaviour
{
    public string shown;

    public void done()
    {
        string url = (string)SceneList.ScriptType("web").GetField("url").GetValue(null);
        Runner.Report("webview: " + url);
        StartCoroutine(Open(url));
    }

    System.Collections.IEnumerator Open(string url)
    {
        UnityWebRequest page = UnityWebRequest.Get(url);
        yield return page.SendWebRequest();
        shown = page.isNetworkError || page.isHttpError ? "error" : page.downloadHandler.text;
        Runner.Report("webview page: " + shown);
    }
}

// Stand-ins for the Android ad plug-ins (Heyzap, AppTracker, InMobi): each prints what it is asked
// and shows no ad.
using System;

public static class HZInterstitialAd
{
    public static void show() => Console.WriteLine("interstitial shown");
}

public static class InMobiAndroid
{
    public static void destroyBanner() => Console.WriteLine("banner destroyed");
}

public static class AppTrackerAndroid
{
    public static event Action<bool> onMediaFinishedEvent;
    public static void startSession(string apiKey) => Console.WriteLine("session started " + apiKey);
    public static void loadModule(string placement) => Console.WriteLine("module loaded " + placement);
    // The ad service's part: the video ends, watched through or not.
    public static void finishMedia(bool viewCompleted) => onMediaFinishedEvent?.Invoke(viewCompleted);
}

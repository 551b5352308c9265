// Stand-in for the ConsoliAds ad SDK and its GSS helper: there is no ad network here. Each ad shown
// prints one line; a rewarded video that is shown plays through and raises its completed event.
using System;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();

    public static event Action onRewardedVideoAdCompletedEvent;

    /// <summary>A video is available unless a test says otherwise.</summary>
    public static bool rewardedVideoAvailable = true;

    public void ShowBanner(int placement) => Console.WriteLine("Ad: banner at placement " + placement);

    public void ShowInterstitial(int placement) => Console.WriteLine("Ad: interstitial at placement " + placement);

    public bool IsRewardedVideoAvailable(int placement) => rewardedVideoAvailable;

    public void ShowRewardedVideo(int placement)
    {
        Console.WriteLine("Ad: rewarded video at placement " + placement);
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}

public static class ConsoliGSSUtills
{
    public static void hideBanner() => Console.WriteLine("Ad: banner hidden");

    public static void showRewardedVideo() => ConsoliAds.Instance.ShowRewardedVideo(1);
}

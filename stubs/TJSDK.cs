// Stand-in for the ad SDK (TJSDKBase, BelviNia.TJAndroid.Ads.AdLocation, BelviNia.TJAndroid.TJMiniAd.TJMain and
// TJDataItem). An ad service is not rebuilt: no ad is fetched or played. It prints one line for each thing a player
// would see and keeps the banner's state. The ad location is open, ads are ready and rewarded ads finish unless a
// test sets the public fields otherwise.
using System;
using UnityEngine;
using BelviNia.TJAndroid.Ads;
using BelviNia.TJAndroid.TJMiniAd;

public class TJSDKBase
{
    public static TJSDKBase Instance = new TJSDKBase();
    public bool adLocationOpen = true;
    public bool adsReady = true;
    public bool rewardedAdFinishes = true;
    public bool bannerShown;

    public void Setup() => TJMain.Instance.iconReady = true;
    public AdLocation.AdLocState GetAdLocState() => adLocationOpen ? AdLocation.AdLocState.Open : AdLocation.AdLocState.Close;
    public bool IsIncentReady() => adsReady;
    public bool IsInsertReady() => adsReady;

    /// <summary>Plays a rewarded ad, then reports whether it was watched to the end.</summary>
    public void ShowIncent(Action<bool> onResult, Action onClose)
    {
        Console.WriteLine($"[SDK] rewarded ad played, {(rewardedAdFinishes ? "finished" : "not finished")}");
        onResult?.Invoke(rewardedAdFinishes);
        onClose?.Invoke();
    }

    public void ShowInsert() => Console.WriteLine("[SDK] interstitial shown");

    public void ShowBanner(Action onShown, Action onFailed)
    {
        bannerShown = true;
        Console.WriteLine("[SDK] banner shown");
        onShown?.Invoke();
    }

    public void CloseBanner()
    {
        bannerShown = false;
        Console.WriteLine("[SDK] banner closed");
    }

    public void QuitGame() => Application.Quit();
}

namespace BelviNia.TJAndroid.Ads
{
    public static class AdLocation
    {
        public enum AdLocState
        {
            Open,
            Close,
        }
    }
}

namespace BelviNia.TJAndroid.TJMiniAd
{
    public class TJDataItem
    {
        public Sprite iconSprite;
        public string url;
    }

    public class TJMain
    {
        public static TJMain Instance = new TJMain();
        internal bool iconReady;
        int shown = 1;
        TJDataItem item = Item(1);

        static TJDataItem Item(int n) => new TJDataItem { iconSprite = new Sprite { name = $"ad icon {n}" }, url = $"https://ads.example/icon/{n}" };

        public bool isIconReady() => iconReady;
        public TJDataItem GetIconData() => item;
        public void ShowIconEvent() => Console.WriteLine($"[SDK] icon shown: {item.iconSprite.name}");
        /// <summary>Nothing to fetch: the items are made here.</summary>
        public void FreshAdData(ADTYPE type) { }
        public void FreshIcon() => item = Item(++shown);
        public void OpenIconUrl(TJDataItem data) => Console.WriteLine($"[SDK] icon link opened: {data.url}");
    }
}

// Stand-in for the Google Mobile Ads SDK: it keeps and logs what the game asks for (unit id, size,
// position, loaded, shown). No network; no ad is fetched or drawn.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public readonly int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        public static BannerView last;
        public readonly string unit_id;
        public readonly AdSize size;
        public readonly AdPosition position;
        public bool loaded, shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unit_id = adUnitId;
            size = adSize;
            this.position = position;
            last = this;
            Debug.Log("Ad stand-in: banner " + size.width + "x" + size.height + " at " + position + " requested");
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("Ad stand-in: banner loaded");
        }

        public void Show()
        {
            shown = true;
            Debug.Log("Ad stand-in: banner shown");
        }
    }
}

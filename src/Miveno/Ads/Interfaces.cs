using System;

namespace Miveno.Ads
{
    //A banner of any network, made by AdFactory
    public interface IBannerAd
    {
        void Show();
        void Hide();
    }

    //An interstitial of any network, made by AdFactory
    public interface IInterstitialAd
    {
        event Action OnClose;
        event Action OnOpen;
        event Action OnReadied;

        void StartLoading(AdDef def);
        bool IsReady();
        void Show();
    }
}

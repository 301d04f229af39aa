namespace LightGameFramework.IMobileAds
{
    /// <summary>
    /// Receives the SDK messages that IMobileAdsObserver routes by spot id.
    /// </summary>
    public interface IIMobileAdsEventHandler
    {
        string SpotId { get; }

        void IMobileReady();
        void IMobileFail();
        void IMobileShow();
        void IMobileClick();
        void IMobileClose();
    }
}

/*
 * Base component for i-mobile ads. Subclasses fill spotId (and viewId for inline ads) during
 * setup. The observer then forwards native ad callbacks to it through the handler interface, and
 * each callback is raised again as a plain C# event with this component as sender.
 */
using UnityEngine;
using System;

namespace LightGameFramework.IMobileAds
{
    public class IMobileAdsBaseAd : MonoBehaviour, IIMobileAdsEventHandler
    {
        protected int viewId;
        protected string spotId;

        /// <summary>
        /// Each event starts with an empty delegate, so raising it needs no null check even when
        /// nothing has subscribed.
        /// </summary>
        public event EventHandler ReadyEvent = delegate { };
        public event EventHandler FailEvent = delegate { };
        public event EventHandler ShowEvent = delegate { };
        public event EventHandler ClickEvent = delegate { };
        public event EventHandler CloseEvent = delegate { };


        void IIMobileAdsEventHandler.IMobileReady()
        {
            ReadyEvent(this, System.EventArgs.Empty);
        }

        void IIMobileAdsEventHandler.IMobileFail()
        {
            FailEvent(this, System.EventArgs.Empty);
        }

        void IIMobileAdsEventHandler.IMobileShow()
        {
            ShowEvent(this, System.EventArgs.Empty);
        }

        void IIMobileAdsEventHandler.IMobileClick()
        {
            ClickEvent(this, System.EventArgs.Empty);
        }

        void IIMobileAdsEventHandler.IMobileClose()
        {
            CloseEvent(this, System.EventArgs.Empty);
        }


        public string SpotId
        {
            get
            {
                return spotId;
            }
        }
    }
}

/*
 * Event data for an ad that failed to load. The constructor takes no arguments, so Message is
 * assigned after construction.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs {

        public AdFailedToLoadEventArgs() {
        }

        public string Message {
            get;
            set;
        }
    }
}

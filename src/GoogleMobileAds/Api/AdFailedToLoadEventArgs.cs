/*
 * Event arguments carrying a settable message string for an ad-load failure event.
 */
using UnityEngine;
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs() {}

        public string Message { get; set; }
    }
}

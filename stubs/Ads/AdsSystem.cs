// Stand-in for the ad network's SDK (not rebuilt): there is no ad network here, so no ad is ready
// unless a test sets the flags, or ADS_READY=1 is set for a try from the start.
using System;
using UnityEngine;

namespace Ad
{
    public class AdsSystem
    {
        private static AdsSystem instance;

        public bool IsInterFlag;
        public bool IsVideoFlag;

        public static AdsSystem GetInstance()
        {
            if (instance == null)
            {
                bool ready = Environment.GetEnvironmentVariable("ADS_READY") == "1";
                instance = new AdsSystem { IsInterFlag = ready, IsVideoFlag = ready };
            }
            return instance;
        }

        public void ShowInter()
        {
            Debug.Log("[ads] interstitial shown");
        }

        // A shown video reports its result as the "VIDEO_INFO" event.
        public void ShowVideo()
        {
            Debug.Log("[ads] video shown");
            EventManager.Instance.DispatchEvent("VIDEO_INFO", "SUCCEED");
        }

        public void Log(string msg)
        {
            Debug.Log("[ads] " + msg);
        }
    }
}

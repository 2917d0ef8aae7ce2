// Stand-in for the Android ads plug-in (not its code): no ad is fetched or shown; each call prints
// one "ads: ..." line and keeps the banner and popup state.
using System;
using com.unity3d.player;

namespace com.talrivan.ads
{
    public class TalrivanAds
    {
        /// <summary>
        /// The last plug-in made, so the host can close its popup as a person would.
        /// </summary>
        public static TalrivanAds instance;

        readonly UnityPlayerActivity activity;
        public bool bannerShown, popupOpen;

        public TalrivanAds(UnityPlayerActivity activity, string bannerId, string popupId)
        {
            this.activity = activity;
            instance = this;
            Say("ready, banner " + bannerId + ", popup " + popupId);
        }

        static void Say(string what)
        {
            Console.WriteLine("ads: " + what);
        }

        public void showBanner()
        {
            bannerShown = true;
            Say("banner shown");
        }

        public void hideBanner()
        {
            bannerShown = false;
            Say("banner hidden");
        }

        public void reloadBanner()
        {
            Say("banner reloaded");
        }

        public void showPopup()
        {
            popupOpen = true;
            Say("popup open (closead closes it)");
        }

        /// <summary>
        /// The person closed the popup.
        /// </summary>
        public void closePopup()
        {
            popupOpen = false;
            Say("popup closed");
        }

        public bool getIADState()
        {
            return popupOpen;
        }

        public void share()
        {
            Say("share");
        }

        public void like()
        {
            Say("like");
        }

        public void navigate(string url)
        {
            Say("navigate " + url);
        }

        public void refresh()
        {
            Say("refresh");
        }

        public void finish()
        {
            Say("finish");
            activity.finish();
        }
    }
}

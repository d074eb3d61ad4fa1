/*
 * Wraps the Google Analytics plugin in one lazily created shared instance. Initialize copies the
 * tracking ID and app identity from the settings into the plugin's config, starts the tracker and
 * marks the wrapper initialized. The consent answers are read from and written straight to
 * PersistentSettings, so they carry over between runs. SendView forwards a page name only when
 * CanTrack holds, so any view sent before Initialize succeeds is dropped without an error.
 */
using System;
using KiltaMobiili.Asetukset;
using KiltaMobiili.Settings;
using Plugin.GoogleAnalytics;

namespace KiltaMobiili.AppComponents.Analytics
{
    public class Analytics
    {
        static Analytics instance;

        public bool isInitialized = false;

        public static Analytics Instance
        {
            get
            {
                return instance ?? (instance = new Analytics());
            }
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
            set { isInitialized = value; }
        }

        public bool ConsentAsked
        {
            get { return PersistentSettings.AnalyticsConsentAsked; }
            set { PersistentSettings.AnalyticsConsentAsked = value; }
        }

        public bool Consent
        {
            get { return PersistentSettings.AnalyticsConsent; }
            set { PersistentSettings.AnalyticsConsent = value; }
        }

        public bool CanTrack
        {
            // True only when the settings enable analytics, the user has consented and Initialize
            // has finished; for example, consent given but Initialize never run still gives false.
            get { return AsetuksetBase.HaeAsetukset().OnkoGoogleAnalyticsKaytossa && Consent && IsInitialized; }
        }

        public void SendView(string pageName) {
            if (CanTrack) {
                GoogleAnalytics.Current.Tracker.SendView(pageName);
            }
        }

        public void Initialize()
        {

            if (AsetuksetBase.HaeAsetukset().GoogleAnalyticsTrackingID != null)
            {
                string trackingId = AsetuksetBase.HaeAsetukset().GoogleAnalyticsTrackingID;
                GoogleAnalytics.Current.Config.TrackingId = trackingId;
                GoogleAnalytics.Current.Config.AppId = "AppID";
                GoogleAnalytics.Current.Config.AppName = AsetuksetBase.Konfiguraatiotunniste;
                GoogleAnalytics.Current.Config.AppVersion = App.AppVersion;
                GoogleAnalytics.Current.Config.ServiceCategoryName = "App";
                GoogleAnalytics.Current.Config.InstallMessage = "Install";
                GoogleAnalytics.Current.Config.StartMessage = "Start";
                GoogleAnalytics.Current.InitTracker();
                // Set only after InitTracker returns, so a failure during setup leaves tracking
                // off.
                IsInitialized = true;
            } else
            {
                throw new Exception("Missing Google Analytics tracking ID");
            }
        }
    }
}

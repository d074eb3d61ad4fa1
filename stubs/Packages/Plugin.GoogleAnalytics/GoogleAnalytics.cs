// Stand-in for the Plugin.GoogleAnalytics package (and its Abstractions namespace), which no
// registry serves: the tracker's start and each page view are printed as one line.
using System;
using Plugin.GoogleAnalytics.Abstractions;

namespace Plugin.GoogleAnalytics.Abstractions
{
    /// <summary>Settings read when the tracker starts.</summary>
    public class Config
    {
        public string TrackingId { get; set; }
        public string AppId { get; set; }
        public string AppName { get; set; }
        public string AppVersion { get; set; }
        public string ServiceCategoryName { get; set; }
        public string InstallMessage { get; set; }
        public string StartMessage { get; set; }
    }

    public interface ITracker
    {
        void SendView(string screenName);
    }
}

namespace Plugin.GoogleAnalytics
{
    public class GoogleAnalytics
    {
        public static GoogleAnalytics Current { get; } = new GoogleAnalytics();

        public Config Config { get; } = new Config();

        public ITracker Tracker { get; } = new PrintingTracker();

        public void InitTracker()
        {
            Console.Out.WriteLine("[GoogleAnalytics] start " + Config.TrackingId + " app=" + Config.AppName + " version=" + Config.AppVersion);
        }

        private sealed class PrintingTracker : ITracker
        {
            public void SendView(string screenName)
            {
                Console.Out.WriteLine("[GoogleAnalytics] view " + screenName);
            }
        }
    }
}

using System;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// A notice received from the server. Type is a plain field, so a new instance starts as
    /// NoNotification, the enum's first member.
    /// </summary>
    public class ServerNotificationData
    {
        public enum NotificationType
        {
            NoNotification,
            Blocked,
            UpdateRequired,
            UpdateAvailable, 
            NotificationAvailable
        }

        public NotificationType Type;
        public Action ButtonAction { get; set; }
        public string NotificationTitle { get; set; }
        public string NotificationContent { get; set; }
        public string NotificationButtonText { get; set; }
    }
}

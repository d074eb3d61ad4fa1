// Stand-in for the Toasts.Forms.Plugin package (namespaces Plugin.Toasts and
// Toasts.Forms.Plugin.Abstractions), which no registry serves: a toast is printed as one line.
// The app gets the notificator through DependencyService, so ToastNotification must be
// registered (DependencyService.Register<ToastNotification>()), as the real package requires.
using System;
using System.Threading.Tasks;

namespace Plugin.Toasts
{
    public class AndroidOptions
    {
        public string DismissText { get; set; }
    }

    public class NotificationOptions
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public bool ClearFromHistory { get; set; }
        public bool IsClickable { get; set; }
        public AndroidOptions AndroidOptions { get; set; } = new AndroidOptions();
    }

    public interface INotificationResult
    {
    }

    public interface IToastNotificator
    {
        Task<INotificationResult> Notify(NotificationOptions options);
    }

    /// <summary>The notificator: prints "[Toast] title: description" (or just the description).</summary>
    public class ToastNotification : IToastNotificator
    {
        public Task<INotificationResult> Notify(NotificationOptions options)
        {
            var text = string.IsNullOrEmpty(options.Title) ? options.Description : options.Title + ": " + options.Description;
            Console.Out.WriteLine("[Toast] " + text?.Replace("\r", " ").Replace("\n", " "));
            return Task.FromResult<INotificationResult>(new NotificationResult());
        }

        private sealed class NotificationResult : INotificationResult
        {
        }
    }
}

namespace Toasts.Forms.Plugin.Abstractions
{
    /// <summary>Imported with "using static" by LoginViewModel; none of its members is used.</summary>
    public static class ToastEnums
    {
    }
}

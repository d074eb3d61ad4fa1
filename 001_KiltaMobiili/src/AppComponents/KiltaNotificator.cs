/*
 * Shows toast messages through the platform toast service: error toasts whose text is chosen from
 * an HTTP status code, and clickable notices with free text. An instance remembers one status code
 * for a later DisplayError call.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using KiltaMobiili.Language;
using Plugin.Toasts;
using Xamarin.Forms;

namespace KiltaMobiili.AppComponents
{
    public class KiltaNotificator
    {
        private readonly HttpStatusCode? _errorCode;

        public KiltaNotificator(HttpStatusCode? errorCode)
        {
            _errorCode = errorCode;
        }

        public void DisplayError()
        {
            DisplayError(_errorCode);
        }

        public static void DisplayError(HttpStatusCode? httpStatusCode)
        {
            var notifier = DependencyService.Get<IToastNotificator>();
            // Only iOS gets a title; other platforms get an empty title and an empty Android
            // dismiss text, and the error toast cannot be clicked.
            var options = new NotificationOptions
            {
                Title = Device.RuntimePlatform == Device.iOS ? LanguageManager.Labels.Virhe : "",
                Description = getErrorString(httpStatusCode),
                ClearFromHistory = true,
                IsClickable = false,
                AndroidOptions = { DismissText = "" }
            };
            // The returned task is not awaited, so DisplayError returns without waiting for the
            // toast.
            notifier.Notify(options);
        }

        public static async Task<INotificationResult> DisplayNotification(string notificationText)
        {
            var notifier = DependencyService.Get<IToastNotificator>();
            var options = new NotificationOptions
            {
                Title = Device.RuntimePlatform == Device.iOS ? LanguageManager.Labels.Huomio : "",
                Description = notificationText,
                ClearFromHistory = true,
                IsClickable = true,
                AndroidOptions = { DismissText = "" }
            };
            // Waits for Notify and hands its result to the caller.
            return await notifier.Notify(options);
        }

        private string getErrorString()
        {
            return getErrorString(_errorCode);
        }

        /// <summary>
        /// Maps 401, 403 and 406 to their own messages; null or any other code, such as 500, falls
        /// back to the general error text.
        /// </summary>
        private static string getErrorString(HttpStatusCode? error)
        {
            if (error == null)
            {
                return LanguageManager.Messages.ERROR_General;
            }

            if (error.HasValue)
            {
                switch (error.Value)
                {
                    case HttpStatusCode.Unauthorized:
                        return LanguageManager.Messages.HTTP_401;
                    case HttpStatusCode.Forbidden:
                        return LanguageManager.Messages.HTTP_403;
                    case HttpStatusCode.NotAcceptable:
                        return LanguageManager.Messages.HTTP_406;
                }
            }
            return LanguageManager.Messages.ERROR_General;
        }
    }
}

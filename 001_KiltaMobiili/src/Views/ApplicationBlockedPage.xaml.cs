/*
 * Shows a server notification as a modal page, filling the title, body and buttons from the
 * notification data. The hardware back button is swallowed, so the page closes only through the OK
 * button, which pops the modal, or through whatever the action does.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApplicationBlockedPage : ContentPage
    {

        Action buttonAction;

        public ApplicationBlockedPage(ViewModels.ServerNotificationData data)
        {
            InitializeComponent();
            Title.Text = data.NotificationTitle;
            Content.Text = data.NotificationContent;
            ActionButton.Text = data.NotificationButtonText;
            // The action button is hidden if either the text or the action is missing, so its
            // handler only runs with an action set.
            if (data.NotificationButtonText == null || data.ButtonAction == null)
                ActionButton.IsVisible = false;
            else
                buttonAction = data.ButtonAction;
            // The OK button appears only for these two types; for any other type, this page offers
            // no way to close itself.
            OkButton.IsVisible = data.Type == ViewModels.ServerNotificationData.NotificationType.NotificationAvailable || data.Type == ViewModels.ServerNotificationData.NotificationType.UpdateAvailable;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press.
            return true;
        }

        async void OnOkButtonClicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        async void OnActionButtonClicked(object sender, EventArgs e)
        {
            buttonAction();
        }
    }
}

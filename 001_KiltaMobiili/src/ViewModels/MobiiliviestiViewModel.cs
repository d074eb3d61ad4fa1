/*
 * Presents one message entity for binding. It gives read-only access to the message's text, title,
 * creation time and signature, and flags whether a title, sender and URL exist. AvaaLinkkiCommand
 * opens the message URL externally.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using System;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels
{
    public class MobiiliviestiViewModel:ViewModelBase
    {
        public Mobiiliviesti Entity { get; }
        public MobiiliviestiViewModel(Mobiiliviesti viesti)
        {
            Entity = viesti;
        }

        public string Viesti
        {
            get => Entity.Viesti;
        }

        public string Otsikko
        {
            get => Entity.Otsikko;
        }

        public DateTime? Luotu
        {
            get => Entity.Luotu;
        }

        public bool OtsikkoLoytyy
        {
            // These flags use IsNullOrEmpty, so a whitespace-only value counts as present.
            get => !string.IsNullOrEmpty(Entity.Otsikko);
        }

        public bool LahettajaLoytyy
        {
            get => !string.IsNullOrEmpty(Entity.Lahettaja);
        }

        public string Linkkiteksti
        {
            get => Asetukset.Tekstit.ViestitAvaaViesti;
        }

        public bool UrlLoytyy
        {
            get => !string.IsNullOrEmpty(Entity.Url);
        }

        public string ViestinAllekirjoitus
        {
            get => Entity.ViestinAllekirjoitus;
        }

        private Command _avaaLinkkiCommand;

        /// <summary>
        /// The command is created on first access and then reused.
        /// </summary>
        public Command AvaaLinkkiCommand => _avaaLinkkiCommand ?? (_avaaLinkkiCommand = new Command(HandleLinkTapped));

        private async void HandleLinkTapped()
        {
            // The command repeats the UrlLoytyy check, so it does nothing for a message without a
            // URL.
            if (!string.IsNullOrEmpty(Entity.Url))
            {
                await UiUtils.OpenUriAsync(Entity.Url);
            }
        }
    }
}

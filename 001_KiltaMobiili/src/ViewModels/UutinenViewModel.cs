/*
 * Exposes one Uutinen read-only to a news list item. TapCommand, made in the constructor, runs
 * NavigateToUri, which passes Linkki through WebUtils.FormatUrl and asks the platform launcher to
 * open the resulting Uri.
 */
using System;
using Xamarin.Essentials;
using KiltaMobiili.BLL;
using KT.Utils.Mobile;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels
{
    public class UutinenViewModel
    {
        private readonly Uutinen _uutinen;

        public UutinenViewModel(Uutinen uutinen)
        {
            _uutinen = uutinen;
            TapCommand = new Command(NavigateToUri);
        }

        public string Source
        {
            get { return _uutinen.Source; }
        }

        /// <summary>
        /// Settable display flag with no change notification; nothing here reads it.
        /// </summary>
        public bool ShowSource { get; set; }

        public string Otsikko
        {
            get { return _uutinen.Otsikko; }
        }

        public DateTime? Pvm
        {
            get { return _uutinen.Pvm; }
        }

        public string Linkki
        {
            get { return _uutinen.Linkki; }
        }

        public string EnclosureUrl
        {
            get { return _uutinen.Enclosure.Url; }
        }

        public Command TapCommand { get; }

        private void NavigateToUri()
        {
            Launcher.OpenAsync(new Uri(WebUtils.FormatUrl(Linkki, false)));
        }
    }
}

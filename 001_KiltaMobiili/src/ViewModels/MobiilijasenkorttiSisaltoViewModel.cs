/*
 * Wraps one content item for display: it passes through the item's name and description, builds
 * its image source from the image URL, and decides whether a "read more" link appears. Tapping the
 * item pushes one of two pages. If the item has a URL, a web view page opens for it. Otherwise, if
 * it has a category, a nested content page opens listing the item's children.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.Views;
using KT.Utils.Mobile;
using System;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels
{
    public class MobiilijasenkorttiSisaltoViewModel : ViewModelBase
    {
        private readonly MobiilijasenkorttiSisalto sisalto;
        private readonly bool showBusyIndicator;

        public MobiilijasenkorttiSisaltoViewModel(MobiilijasenkorttiSisalto sisalto, bool showBusyIndicator)
        {
            this.sisalto = sisalto;
            this.showBusyIndicator = showBusyIndicator;
        }

        public String Nimi => sisalto.Nimi;

        public String Kuvaus => sisalto.Kuvaus;

        public ImageSource ImageSource
        {
            get
            {
                // The image source is built on the first read only when the URL is non-blank and
                // is then reused. A blank URL leaves it null, so the check runs again on every
                // read.
                if (_imageSource == null && !string.IsNullOrWhiteSpace(sisalto.KuvaUrl))
                {
                    _imageSource = new UriImageSource { Uri = new Uri(sisalto.KuvaUrl), CachingEnabled = true };
                }
                return _imageSource;
            }
            set
            {
                _imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }
        private ImageSource _imageSource;

        /// <summary>
        /// This uses the same two conditions that HandleTapCommand branches on, so the link shows
        /// exactly when a tap would navigate somewhere.
        /// </summary>
        public bool NaytaLinkki => (sisalto.KategoriaId > 0) || (!string.IsNullOrWhiteSpace(sisalto.NavigateUrl));

        public string Linkkiteksti => "Lue lisää";

        private Command _tapCommand;
        public Command TapCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                if (_tapCommand == null)
                {
                    _tapCommand = new Command(HandleTapCommand);
                }
                return _tapCommand;
            }
        }

        private async void HandleTapCommand()
        {
            // The URL is checked first, so an item with both a URL and a category opens the web
            // view.
            if (!string.IsNullOrWhiteSpace(sisalto.NavigateUrl))
            {
                await Application.Current.MainPage.Navigation.PushAsync(new WebViewPage(Nimi, WebUtils.FormatUrl(sisalto.NavigateUrl, false), false, showBusyIndicator));
            }
            else if (sisalto.KategoriaId > 0)
            {
                // Category 0 is passed with this item's Id as the parent, so the child page lists
                // items whose parent is this item. That page's constructor rejects a call where
                // both ids are non-zero.
                await Application.Current.MainPage.Navigation.PushAsync(new MobiilijasenkorttiSisaltosivu(new MobiilijasenkorttiSisaltosivuViewModel(0, sisalto.Id)
                {
                    Otsikko = sisalto.Nimi
                }));
            }
        }
    }
}

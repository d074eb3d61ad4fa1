/*
 * Represents one main menu entry. Title and description raise change notifications, while the
 * navigation target (URL, page factory or action) and the other values are plain properties. The
 * header style is picked from ItemType.
 */
using System;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels
{
    public class MainMenuItem : ViewModelBase
    {
        private string _otsikko;
        private string _kuvaus;
        private string notification;

        public MainMenuItem() {
            // Every new item starts as Muu, so it gets the normal header style until ItemType is
            // changed.
            ItemType = MainMenuItemType.Muu;
        }

        public string Otsikko
        {
            get { return _otsikko; }
            set { _otsikko = value; OnPropertyChanged("Otsikko"); }
        }

        public string OtsikkoIcon
        {
            get;
            set;
        }

        public string Kuvaus
        {
            get { return _kuvaus; }
            set { _kuvaus = value; OnPropertyChanged("Kuvaus"); }
        }

        public string Kuvake
        {
            get;
            set;
        }

        public string NavigateUrl
        {
            get;
            set;
        }

        public string ItemIdentifier
        {
            get;
            set;
        }

        public bool VaihtuvaTeksti
        {
            get;
            set;
        }

        public Func<Page> GetNavigationPageFunction
        {
            get;
            set;
        }

        public Action Action
        {
            get;
            set;
        }

        public string Notification
        {
            get { return notification; }
            set { notification = value; OnPropertyChanged("Notification"); }
        }

        public MainMenuItemType ItemType
        {
            get;
            set;
        }

        /// <summary>
        /// Computed on each read: Huomio gives the attention header style and any other type gives
        /// the normal list header style. ItemType raises no change notification, so set it before
        /// the style is bound.
        /// </summary>
        public Style MainMenuItemStyle
        {
            get
            {
                if (ItemType == MainMenuItemType.Huomio)
                {
                    return Views.Styles.BoldMainMenuHuomioHeaderStyle;
                }
                return Views.Styles.BoldMainMenuListHeaderStyle;
            }
        }
    }
}

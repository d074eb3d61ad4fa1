/*
 * Builds the home screen's main menu for this app from the menu the base view model produces. The
 * base items are kept in their order, except the news-and-events item, which is dropped. Each kept
 * title is uppercased, and two items get app-specific titles: the discounts item, and the
 * membership item, which also gets a new description. A new events item, linked to the
 * news-and-events page, is then put back at position 3.
 */
using Garvivel.Asetukset;
using Garvivel.Language;
using System;
using System.Linq;
using KiltaMobiili.ViewModels;
using Xamarin.Forms;

namespace Garvivel.ViewModels
{
    public class EtusivuViewModelGarvivel : EtusivuViewModel
    {
        public EtusivuViewModelGarvivel(KiltaMobiili.AppComponents.KiltaAuthenticationManager authManager, 
            TahoViewModel tahoViewModel) : base(authManager, tahoViewModel)
        {
        }

        protected override KiltaMobiili.AppComponents.TrulyObservableCollection<MainMenuItem> GetMainMenuItems()
        {
            string itemIdUutisetJaTapahtumat = KiltaMobiili.AppComponents.AppSection.NewsAndEvents.ToString();
            string itemIdAlueellisetEdut = KiltaMobiili.AppComponents.AppSection.Discounts.ToString();
            string itemIdJasennumerot = KiltaMobiili.AppComponents.AppSection.MembershipInfo.ToString();

            var labels = KiltaMobiili.Language.LanguageManager.Labels;
            var messages = KiltaMobiili.Language.LanguageManager.Messages;

            var menuItems = new KiltaMobiili.AppComponents.TrulyObservableCollection<MainMenuItem>();
            var customContent = Language.LanguageManagerGarvivel.CustomContent;

            // Filtering out the base news-and-events item keeps it from appearing twice, because a
            // replacement with the same identifier is inserted below.
            foreach (var menuItem in base.GetMainMenuItems().Where(x => x.ItemIdentifier != itemIdUutisetJaTapahtumat))
            {
                // Every title is uppercased first. The two identifier checks below then replace
                // the title outright for their items.
                menuItem.Otsikko = menuItem.Otsikko.ToUpper();
                menuItems.Add(menuItem);

                // The item is already in the list, but the list holds the same object, so changes
                // made after Add still show in the menu.
                if(menuItem.ItemIdentifier == itemIdAlueellisetEdut)
                {
                    menuItem.Otsikko = customContent.AlueellisetEdut.ToUpper();
                }
                if(menuItem.ItemIdentifier == itemIdJasennumerot)
                {
                    menuItem.Otsikko = customContent.Jasentiedot.ToUpper();
                    menuItem.Kuvaus = customContent.KatseleJaPaivitaTietojasi;
                }
            }
            //Lisätään uutiset ja tapahtumat pikanopeaan vaihtoehtoihin
            var tapahtumaVaihtoehto = new MainMenuItem()
            {
                Otsikko = labels.Tapahtumat.ToUpper(),
                Kuvaus = messages.PysyAjantasallaJaLiityTapahtumiin,
                Kuvake = Asetukset.Tekstit.IconEtusivuTapahtumat,
                GetNavigationPageFunction = Asetukset.PageManager.GetNewsAndEventsPage,
                ItemIdentifier = KiltaMobiili.AppComponents.AppSection.NewsAndEvents.ToString()
            };
            // Index 3 makes the events item the fourth entry. Insert throws if fewer than three
            // items are left after filtering.
            menuItems.Insert(3, tapahtumaVaihtoehto);
            
            return menuItems;
        }
    }
}

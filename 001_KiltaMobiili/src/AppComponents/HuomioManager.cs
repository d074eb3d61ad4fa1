/*
 * Downloads notices from the web API and merges them into the main menu collection passed to the
 * constructor. The notice rows already in the menu are collected first. Each received notice then
 * either replaces an earlier row of the same item type in place or is inserted at the top.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using KiltaMobiili.AppComponents.Repositories;
using KiltaMobiili.Asetukset;
using KiltaMobiili.ViewModels;

namespace KiltaMobiili.AppComponents
{
    public class HuomioManager
    {
        private readonly ObservableCollection<MainMenuItem> _mainMenuItems;

        public HuomioManager(ObservableCollection<MainMenuItem> mainMenuItems)
        {
            _mainMenuItems = mainMenuItems;
        }

        public async Task HaeHuomiotVerkosta()
        {
            var asetukset = AsetuksetBase.HaeAsetukset();
            // Snapshot of the notice rows present before the download; rows that no received
            // notice reuses stay in the menu unchanged.
            var nykyisetHuomiot = _mainMenuItems.Where(x => x.ItemIdentifier == AppSection.Huomio.ToString()).ToList();

            // Hae huomiot rajapintakutsulla
            var huomioUnifiedRepository = new HuomioUnifiedRepository(asetukset.WebApiUrl, KiltaAppContext.Current.KiltaAuthenticationManager.AuthenticationToken);
            var result = await huomioUnifiedRepository.HaeHuomiot();

            // When the call fails, the menu is left exactly as it was.
            if (!result.StatusOk)
                return;

            foreach (var huomio in result.Result)
            {
               // YllapitoHuomio and Huomio notices both become rows of type Huomio, so they
               // compete for the same earlier rows; any other notice type is skipped.
               switch (huomio.Tyyppi)
                {
                    case BLL.HuomioTyyppi.YllapitoHuomio:
                    case BLL.HuomioTyyppi.Huomio:
                    {
                        var huomioItem = new MainMenuItem
                        {
                            Otsikko = huomio.Otsikko,
                            Kuvaus = huomio.HuomioTeksti,
                            Kuvake = asetukset.Tekstit.IconEtusivuHuomio,
                            NavigateUrl = string.IsNullOrEmpty(huomio.Url) ? string.Empty : KT.Utils.Mobile.WebUtils.FormatUrl(huomio.Url),
                            ItemType = MainMenuItemType.Huomio,
                            ItemIdentifier = AppSection.Huomio.ToString()
                        };

                        var existingHuomio = nykyisetHuomiot.FirstOrDefault(x => x.ItemType == MainMenuItemType.Huomio);
                        if (existingHuomio != null)
                        {
                            // Each earlier row is replaced once, so several notices of one type each keep a row.
                            nykyisetHuomiot.Remove(existingHuomio);
                            // IndexOf is looked up afresh each time because inserts at index 0
                            // shift the positions of existing rows.
                            _mainMenuItems[_mainMenuItems.IndexOf(existingHuomio)] = huomioItem;
                        }
                        else
                        {
                            // Inserting at the top puts new rows in reverse order: receiving A and
                            // then B, with no earlier rows, leaves B first and A second.
                            _mainMenuItems.Insert(0, huomioItem);
                        }
                    }

                    break;
                    case BLL.HuomioTyyppi.VaaliHuomio:
                    {
                        // VaaliHuomio rows get their own item type and a link built from the
                        // notice URL, with the current authentication token added as the at query
                        // parameter.
                        var huomioItem = new MainMenuItem
                        {
                            Otsikko = huomio.Otsikko,
                            Kuvaus = huomio.HuomioTeksti,
                            Kuvake = asetukset.Tekstit.IconEtusivuHuomio,
                            NavigateUrl =
                            KT.Utils.Mobile.WebUtils.FormatUrl(
                                    string.Format("{0}?at={1}", huomio.Url, KiltaAppContext.Current.KiltaAuthenticationManager.AuthenticationToken),
                                    true),
                            ItemType = MainMenuItemType.VaaliHuomio,
                            ItemIdentifier = AppSection.Huomio.ToString()
                        };

                        // Matches only earlier VaaliHuomio rows, which keeps them apart from the
                        // Huomio rows.
                        var existingHuomio =
                            nykyisetHuomiot.FirstOrDefault(x => x.ItemType == MainMenuItemType.VaaliHuomio);
                        if (existingHuomio != null)
                        {
                            nykyisetHuomiot.Remove(existingHuomio);
                            _mainMenuItems[_mainMenuItems.IndexOf(existingHuomio)] = huomioItem;
                        }
                        else
                        {
                            _mainMenuItems.Insert(0, huomioItem);
                        }
                    }

                        break;
                }
            }
        }
    }
}

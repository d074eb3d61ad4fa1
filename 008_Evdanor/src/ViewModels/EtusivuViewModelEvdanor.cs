/*
 * Builds the home-page menu items for recommending membership and adding a new member, with the
 * labels, icons and descriptions taken from the app's text settings. Tapping either item opens an
 * action sheet with two choices: a regular membership and a student membership. In the action
 * sheets, the labels come from LanguageManagerEvdanor.CustomContent and serve as keys in a
 * label-to-action dictionary. The regular choices go to base-class helpers. The student choices
 * use the separate student join-form URL from AsetuksetEvdanor.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evdanor.Asetukset;
using Evdanor.Language;
using Xamarin.Essentials;

namespace Evdanor.ViewModels
{
    public class EtusivuViewModelEvdanor : EtusivuViewModel
    {
        public EtusivuViewModelEvdanor(KiltaAuthenticationManager authManager, TahoViewModel tahoViewModel) : base(authManager, tahoViewModel)
        {
        }

        protected override MainMenuItem SuositteleJasenyyttaItem()
        {
            // The item's Action does not share anything directly; it opens the choice sheet.
            // ItemIdentifier is the AppSection enum member's name.
            return new MainMenuItem() { Otsikko = Asetukset.Tekstit.OtsikkoEtusivuSuositteleJasenyytta, Kuvake = Asetukset.Tekstit.IconEtusivuSuositteleJasenyytta, Kuvaus = Asetukset.Tekstit.KuvausEtusivuSuositteleJasenyytta, Action = async () => await SuositteleJasenyyttaValinnat(), ItemIdentifier = AppSection.SuositteleJasenyytta.ToString() };
        }

        protected override MainMenuItem LisaaUusiJasenItem()
        {
            // A space is prepended to the external-link icon so the glyph does not run into the
            // title text.
            return new MainMenuItem() { Otsikko = Asetukset.Tekstit.OtsikkoEtusivuLiitaJasen, OtsikkoIcon = " " + Asetukset.Tekstit.IconUlkoinenLinkki, Kuvake = Asetukset.Tekstit.IconEtusivuLiitaJasen, Kuvaus = Asetukset.Tekstit.KuvausEtusivuLiitaJasen, Action = async () => await LisaaUusiJasenValinnat(), ItemIdentifier = AppSection.LisaaUusiJasen.ToString() };
        }


        private async Task SuositteleJasenyyttaValinnat()
        {
            var cc = LanguageManagerEvdanor.CustomContent;

            // The displayed labels are the dictionary keys, so two identical labels would make
            // this initializer throw ArgumentException. The values are plain Action, so each async
            // lambda starts its share without the sheet waiting for it.
            var valinnat = new Dictionary<string, Action>()
            {
                { cc.ValintaSuositteleJasenyytta, async () => await base.ShareSuositteleJasenyytta() },
                { cc.ValintaSuositteleOpiskelijajasenyytta, async () => await ShareSuositteleJasenyyttaOpiskelija(cc)}
            };

            await UiUtils.CreateActionSheet(Asetukset.Tekstit.OtsikkoEtusivuSuositteleJasenyytta, valinnat);
        }

        /// <summary>
        /// Shares the student join link, built by the base helper from the student form URL,
        /// together with the student recommendation text.
        /// </summary>
        private async Task ShareSuositteleJasenyyttaOpiskelija(CustomContent cc)
        {
            var share = new ShareTextRequest
            {
                Uri = base.LuoLiittymisLinkki(AsetuksetEvdanor.LiittymislomakeOpiskelijaUrlSuosittelja),
                Text = cc.SuositteleJasenyysOpiskelijaTeksti,
                Title = Asetukset.Tekstit.ShareEtusivuSuositteleJasenyysOtsikko,
            };

            // Opens the platform's share dialog and completes when that request returns.
            await Share.RequestAsync(share);
        }

        private async Task LisaaUusiJasenValinnat()
        {
            var cc = LanguageManagerEvdanor.CustomContent;

            // Both choices call the same base LiitaJasen and differ only in the form URL passed:
            // the regular URL from Asetukset or the student URL from AsetuksetEvdanor.
            var valinnat = new Dictionary<string, Action>()
            {
                { cc.ValintaLiitaJaseneksi, async () => await base.LiitaJasen(Asetukset.LiittymislomakeUrlSuosittelja) },
                { cc.ValintaLiitaOpiskelijajaseneksi, async () => await base.LiitaJasen(AsetuksetEvdanor.LiittymislomakeOpiskelijaUrlSuosittelja) }
            };

            await UiUtils.CreateActionSheet(Asetukset.Tekstit.OtsikkoEtusivuLiitaJasen, valinnat);
        }
    }
}

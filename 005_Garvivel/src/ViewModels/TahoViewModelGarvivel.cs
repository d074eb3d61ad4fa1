/*
 * Extends the shared TahoViewModel so the membership card text can include the user name passed
 * in. JasenkortinTeksti starts with the full name. When the Taho's Lisatiedot mark it as
 * Toimihenkilo, the user name and the localized Toimihenkilo label follow on separate lines. The
 * membership number line comes last.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using KiltaMobiili.WebApi;
using System;
using Xamarin.Forms;

namespace Garvivel.ViewModels
{
    public class TahoViewModelGarvivel : KiltaMobiili.ViewModels.TahoViewModel
    {
        readonly string _username;

        public TahoViewModelGarvivel(Taho taho, AsetuksetBase asetukset, string username) : base(taho, asetukset)
        {
            _username = username;
        }

        public override string JasenkortinTeksti 
        { 
            get 
            {
                var omaHenkilo = AppComponents.AppUserData.OnkoToimihenkilo(taho);

                var jasenkortinKayttajanNimi = omaHenkilo ? _username : String.Empty;
                var jasenkortinToimihenkilo = omaHenkilo ? (jasenkortinKayttajanNimi + Environment.NewLine + Language.LanguageManagerGarvivel.CustomContent.Toimihenkilo) : string.Empty;

                // For an official, the text has four lines: full name, user name, Toimihenkilo,
                // and the Jasennumero label with the member identifier. For anyone else, only the
                // first and last lines appear.
                return taho.KokoNimi +
                (String.IsNullOrEmpty(jasenkortinToimihenkilo) ? String.Empty : Environment.NewLine + jasenkortinToimihenkilo) +
                Environment.NewLine + LanguageManager.Labels.Jasennumero + ": " + taho.Jasentunniste;
            }
        }
    }
}

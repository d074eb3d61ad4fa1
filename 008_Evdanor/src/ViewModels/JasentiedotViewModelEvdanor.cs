/*
 * Builds the rows of the member-details page from the signed-in user's data and their membership
 * that is in force now. The base collection builder runs first for its side effects, and then its
 * result is discarded and a new list is built here. The name and member number rows come first.
 * Each contact row is added only when its value is present. The membership rows (association, its
 * web link and member type) appear only when a current membership is found. The web-link row opens
 * the browser on tap and reports failures to App Center.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.Language;
using KiltaMobiili.ViewModels;
using KiltaMobiili.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Evdanor.Asetukset;
using Evdanor.Language;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Evdanor.ViewModels
{
    public class JasentiedotViewModelEvdanor : JasentiedotViewModel
    {
        public JasentiedotViewModelEvdanor(Taho t, Action editAction) : base(t, editAction)
        {

        }

        /// <summary>
        /// Picks the first membership that started strictly before now and has either no end date
        /// or an end after now. For example, a membership with Alkupvm yesterday and Loppupvm null
        /// is chosen, while one starting exactly now is not. If none matches, the result is null.
        /// </summary>
        private async Task<Jasenyys> HaeVoimassaolevaJasenyys()
        {
            var jasenyydetResult = await DataManager.Instance.HaeKayttajanJasenyydet(); ;

            return jasenyydetResult.Result
                                    .FirstOrDefault(x => x.Alkupvm < DateTime.Now
                                        && (x.Loppupvm == null || x.Loppupvm > DateTime.Now));
        }

        protected override async Task<ObservableCollection<GenericListItem>> CreateJasentiedotCollection()
        {
            // The base result is not used, but the base method is still awaited first so its work
            // completes before this list is built.
            await base.CreateJasentiedotCollection();

            var voimassaolevaJasenyys = await HaeVoimassaolevaJasenyys();

            var cc = LanguageManagerEvdanor.CustomContent;
            var tekstiasetukset = new TekstiasetuksetEvdanor();
            var lm = LanguageManager.Labels;

            // The rows describe the user data held by the app-wide authentication manager, not the
            // Taho passed to the constructor.
            var t = KiltaAppContext.KiltaAuthenticationManager.UserData;

            var jasentiedot = new ObservableCollection<GenericListItem>()
            {
                new GenericListItem() { Title=lm.Nimi, Description=FieldHelper.SetValue(t.KokoNimi), Icon=Asetukset.Tekstit.IconOmatTiedotNimi },
                new GenericListItem() { Title=lm.Jasennumero, Description=t.Jasentunniste, Icon=Asetukset.Tekstit.IconOmatTiedotJasNro },
            };

            // Address and phone are checked with IsNullOrWhiteSpace, while mobile and both emails
            // use IsNullOrEmpty, so a whitespace-only mobile number still gets a row.
            if (!string.IsNullOrWhiteSpace(t.Osoite))
            {
                jasentiedot.Add(new GenericListItem() { Title = lm.Kotiosoite, Description = t.Osoite, Icon = Asetukset.Tekstit.IconOmatTiedotOsoite });
            }

            if (!string.IsNullOrWhiteSpace(t.Puhelin))
            {
                jasentiedot.Add(new GenericListItem() { Title = Asetukset.Tekstit.PuhelinOtsikko, Description = t?.Puhelin, Icon = Asetukset.Tekstit.IconOmatTiedotPuhelin });
            }

            if (!String.IsNullOrEmpty(t.Matkapuhelin))
            {
                jasentiedot.Add(new GenericListItem() { Title = Asetukset.Tekstit.MatkapuhelinOtsikko, Description = t.Matkapuhelin, Icon = Asetukset.Tekstit.IconOmatTiedotMatkapuhelin });
            }

            if (!String.IsNullOrEmpty(t.Email))
            {
                jasentiedot.Add(new GenericListItem() { Title = lm.Email, Description = t.Email, Icon = Asetukset.Tekstit.IconOmatTiedotSahkoposti1 });
            }

            if (!String.IsNullOrEmpty(t.Email2))
            {
                jasentiedot.Add(new GenericListItem() { Title = lm.Email2, Description = t.Email2, Icon = Asetukset.Tekstit.IconOmatTiedotSahkoposti2 });
            }

            // Reads the extra field with key "TehtavaEmail". A null Lisakentat or a missing key
            // gives null and no row, while an empty string still adds one.
            var tehtavaEmail = t.Lisakentat?.FirstOrDefault(x => x.Key == "TehtavaEmail")?.Value;
            if (tehtavaEmail != null)
            {
                jasentiedot.Add(new GenericListItem() { Title = cc.TehtavaEmail, Description = tehtavaEmail, Icon = Asetukset.Tekstit.IconOmatTiedotSahkoposti2 });
            }

            if (voimassaolevaJasenyys != null)
            {
                // If the membership has no association, the row shows "-" instead of being
                // omitted.
                jasentiedot.Add(new GenericListItem() { Title = tekstiasetukset.JasenyhdistyksetOtsikko, Description = voimassaolevaJasenyys.Jasenyhdistys == null ? "-" : voimassaolevaJasenyys.Jasenyhdistys.KokoNimi, Icon = cc.IconOmatTiedotAmmattiosastoni });
                // The link row needs both an association and a non-empty Www value.
                if (voimassaolevaJasenyys.Jasenyhdistys != null && !String.IsNullOrEmpty(voimassaolevaJasenyys.Jasenyhdistys.Www))
                {
                    jasentiedot.Add(new GenericListItem()
                    {
                        Title = tekstiasetukset.JasenyhdistyksetLinkkiOtsikko,
                        Description = voimassaolevaJasenyys.Jasenyhdistys.Www,
                        DescriptionStyle = Styles.LinkStyle,
                        Icon = Asetukset.Tekstit.IconOmatTiedotJasenyhdistysWww,
                        OnClick = (s, e) =>
                        {
                            try
                            {
                                // WebUtils.FormatUrl adjusts the stored address before it is
                                // parsed. If new Uri cannot parse it, the UriFormatException is
                                // caught below and reported to App Center with the raw address.
                                Browser.OpenAsync(new Uri(WebUtils.FormatUrl(voimassaolevaJasenyys.Jasenyhdistys.Www, false)));
                            }
                            catch (Exception ex)
                            {
                                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new System.Collections.Generic.Dictionary<string, string>() { { "url", voimassaolevaJasenyys.Jasenyhdistys.Www } });
                            }
                        }
                    });
                }

                // The member-type row is added for every current membership and always comes last.
                jasentiedot.Add(new GenericListItem() { Title = cc.Jasenlaji, Description = FieldHelper.SetValue(voimassaolevaJasenyys.Jasenlaji), Icon = Asetukset.Tekstit.IconOmatTiedotJasenlaji });
            };

            return jasentiedot;
        }
    }
}

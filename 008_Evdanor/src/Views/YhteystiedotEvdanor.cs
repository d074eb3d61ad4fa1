/*
 * Builds the contact page on its first appearance by adding, in order, a trust representatives
 * list, an optional member associations list and a general contacts list.
 */
namespace Evdanor.Views
{
    using Evdanor.Language;
    using System.Net.Http;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using KiltaMobiili.Views;

    public class YhteystiedotEvdanor : Yhteystiedot
    {
        protected override async void OnAppearing()
        {
            // The flag, set once the lists are added, stops later appearances from adding them
            // again.
            if (!this.ContentCreated)
            {
                Children.Add(new YhteystietolistaLuottamusmiehet(LanguageManagerEvdanor.CustomContent.Luottamusmiehet, false, null, true));

                // Settings decide whether the associations list appears.
                if (this.Asetukset.NaytaYhdistyksenHenkilotYhteystiedoissa)
                {
                    Children.Add(new YhteystietoListaAmmattiosastot(this.Asetukset.Tekstit.JasenyhdistyksetOtsikko, false));
                }

                Children.Add(new YhteystietoLista(LanguageManagerEvdanor.CustomContent.Yhteystiedot, false, null, false));
                this.ContentCreated = true;
            }
        }


    }
}

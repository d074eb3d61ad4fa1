using KiltaMobiili.BasePages;
using KiltaMobiili.Language;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Yhteystiedot välilehdillä: yhteystiedot sekä asetusten mukaan jäsenyhdistysten henkilöt ja
    /// luottamusmiehet. Välilehdet lisätään sivun ensimmäisellä näyttökerralla; brändi voi
    /// ylikirjoittaa OnAppearingin ja lisätä omansa (YhteystiedotEvdanor).
    /// </summary>
    public class Yhteystiedot : BaseTabbedPage
    {
        public Yhteystiedot()
        {
            Title = LanguageManager.Labels.Yhteystiedot;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!ContentCreated)
            {
                Children.Add(new YhteystietoLista(Asetukset.Tekstit.YhteystiedotYllapitoTab, false));

                if (Asetukset.NaytaYhdistyksenHenkilotYhteystiedoissa)
                {
                    Children.Add(new YhteystietoLista(Asetukset.Tekstit.JasenyhdistyksetOtsikko, true));
                }

                if (Asetukset.NaytaLuottamustoimihenkilotYhteystiedoissa)
                {
                    Children.Add(new YhteystietolistaLuottamusmiehet(Asetukset.Tekstit.YhteystiedotLuottamustoimetTab, false, null, true));
                }
                ContentCreated = true;
            }
        }
    }
}

/*
 * Unit tests of the Tapahtuma rules the events page uses: how the title joins the name and dates,
 * how the start time is written under the fi-FI culture, and when online registration is open.
 */
using System;
using System.Globalization;
using KiltaMobiili.BLL;
using Xunit;

namespace Tests
{
    /// <summary>Rules of the BLL that the events page rests on.</summary>
    public class BllTests
    {
        [Fact]
        public void TapahtumanIlmoittautuminenJaOtsikko()
        {
            // The phone's culture (fi-FI) writes times as "18.30"; midnight means no time set.
            var kulttuuri = CultureInfo.CurrentCulture;
            // The culture is swapped so that the expected "18.30" time and the "01.05.2024" dates
            // hold on any machine, and it is put back before the registration checks, which do not
            // depend on it.
            CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
            var tapahtuma = new Tapahtuma
            {
                Nimi = "Kevätjuhla",
                Alkupvm = new DateTime(2024, 5, 1, 18, 30, 0),
                Loppupvm = new DateTime(2024, 5, 3),
                VoiIlmoittautuaVerkossa = true,
                IlmoittautuminenPaattyy = DateTime.Now.AddDays(1)
            };
            Assert.Equal("Kevätjuhla 01.05.2024 - 03.05.2024", tapahtuma.Otsikko);
            Assert.Equal("18.30", tapahtuma.AlkaaKello);
            // A start exactly at midnight gives an empty AlkaaKello, not "00.00".
            Assert.Equal("", new Tapahtuma { Alkupvm = new DateTime(2024, 5, 1) }.AlkaaKello);
            CultureInfo.CurrentCulture = kulttuuri;
            Assert.True(tapahtuma.VoikoIlmoittautua);

            // Each step below closes registration through one condition alone: a deadline that has
            // passed, a start one day ahead with no deadline, and EiVaadiIlmoittautumista.
            tapahtuma.IlmoittautuminenPaattyy = DateTime.Now.AddMinutes(-1);
            Assert.False(tapahtuma.VoikoIlmoittautua);
            tapahtuma.IlmoittautuminenPaattyy = null;
            tapahtuma.IlmoittautuminenAlkaa = DateTime.Now.AddDays(1);
            Assert.False(tapahtuma.VoikoIlmoittautua);
            tapahtuma.IlmoittautuminenAlkaa = null;
            tapahtuma.EiVaadiIlmoittautumista = true;
            Assert.False(tapahtuma.VoikoIlmoittautua);
        }

        [Fact]
        public void TapahtumanOtsikkoNimessaAaltosulkeet()
        {
            // With no Loppupvm, the title carries only the start date, and the braces in the name
            // must reach Otsikko unchanged.
            var tapahtuma = new Tapahtuma { Nimi = "Kokous {Tampere}", Alkupvm = new DateTime(2024, 5, 1) };
            Assert.Equal("Kokous {Tampere} 01.05.2024", tapahtuma.Otsikko);
        }
    }
}

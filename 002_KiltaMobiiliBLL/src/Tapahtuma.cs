/*
 * Event model whose computed properties decide whether online registration is open and format the
 * event's title and start time for display. VoikoIlmoittautua combines the registration-window
 * check with two flags. The window check reads DateTime.Now on every access, so the result depends
 * on the local clock at the moment it is read.
 */
using System;
using System.Collections.Generic;

namespace KiltaMobiili.BLL
{
    public class Tapahtuma
    {
        public virtual int Id { get; set; }
        public string Nimi { get; set; }
        public DateTime Alkupvm { get; set; }
        public DateTime? Loppupvm { get; set; }
        public DateTime? IlmoittautuminenAlkaa { get; set; }
        public DateTime? IlmoittautuminenPaattyy { get; set; }
        public string TilaisuudenTyyppi { get; set; }
        public string Kuvaus { get; set; }
        public string Lisatiedot { get; set; }
        public string Paikka { get; set; }
        public string Osoite { get; set; }
        public string Jarjestaja { get; set; }
        public virtual List<Organisaatiotyyppi> JarjestajaTyypit { get; set; }
        public int? MaksimiOsallistujamaara { get; set; }
        public bool VoiIlmoittautuaVerkossa { get; set; }
        public bool JulkaistaanKotisivuilla { get; set; }
        public bool EiVaadiIlmoittautumista { get; set; }
        public string WebIlmoLinkki { get; set; }
        public int? IlmoittautumistyyppiId { get; set; }
        public string PoikkeavaIlmoittautumisUrl { get; set; }

        /// <summary>
        /// True only when the window is open, VoiIlmoittautuaVerkossa is set and
        /// EiVaadiIlmoittautumista is not set.
        /// </summary>
        public bool VoikoIlmoittautua
        {
            get { return IlmoittautumisaikaVoimassa && VoiIlmoittautuaVerkossa && !EiVaadiIlmoittautumista; }
        }

        public bool IlmoittautumisaikaVoimassa
        {
            get
            {
                // A start time equal to or later than now closes registration. A set end keeps it
                // open only while the end is strictly in the future. If both bounds are null,
                // registration counts as open.
                if (IlmoittautuminenAlkaa.HasValue && IlmoittautuminenAlkaa.Value >= DateTime.Now)
                    return false;
                
                if (IlmoittautuminenPaattyy.HasValue)
                    return IlmoittautuminenPaattyy.Value > DateTime.Now;

                return true;
            }
        }

        public string Otsikko
        {
            get
            {
            	// An end on a later calendar day gives "Nimi dd.MM.yyyy - dd.MM.yyyy". An end on
            	// the same day, or no end at all, gives only the start date.
            	string title = (Loppupvm.HasValue && Loppupvm.Value.Date != Alkupvm.Date) ? String.Format("{0:dd.MM.yyyy} - {1:dd.MM.yyyy}", Alkupvm, Loppupvm) : Alkupvm.ToString("dd.MM.yyyy");
                return String.Format("{0} {1}", Nimi, title);
            }	 
        }
       
        public string AlkaaKello
        {
            get
            {
            	string alkaaKello = "";
                // A start at exactly 00:00 is treated as having no time and yields an empty
                // string. The check uses the invariant culture, but the returned text is formatted
                // with the current culture.
                if (!Alkupvm.ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture).Equals("00:00"))
                    alkaaKello = Alkupvm.ToString("HH:mm");
            	return alkaaKello;
            }
        }

        public override string ToString()
        {
            return Nimi;
        }
    }
}

/*
 * Wraps one user record as read-only display rows for a user list. The same class also serves as a
 * section header that carries only a title, through the second constructor.
 */
using Garvivel.BLL;
using System;

namespace Garvivel.ViewModels
{
    public class KayttajaViewModel
    {
        private readonly MobiilikorttiKayttaja _kayttaja;

        public KayttajaViewModel(MobiilikorttiKayttaja kayttaja) : this(kayttaja, null)
        {
        }
        public KayttajaViewModel(string otsikko) : this(null, otsikko)
        {
        }

        private KayttajaViewModel(MobiilikorttiKayttaja kayttaja, string otsikko)
        {
            // A header row gets an empty user object, so every user property below can be read
            // without a null check.
            _kayttaja = kayttaja ?? new MobiilikorttiKayttaja();
            Otsikko = otsikko;
        }

        public string Nimi => $"{_kayttaja.Sukunimi} {_kayttaja.Etunimi}";
        /// <summary>
        /// The "d" format is the current culture's short date pattern.
        /// </summary>
        public string Syntymaaika => _kayttaja.Syntymaaika.ToString("d");
        public string Email => _kayttaja.Email;
        public string Puhelin => _kayttaja.Puhelinnumero;
        /// <summary>
        /// This shows the creation time as the short date followed by 24-hour hours and minutes.
        /// </summary>
        public string Luotu => $"{_kayttaja.Luotu:d} {_kayttaja.Luotu:HH:mm}";

        /// <summary>
        /// After construction _kayttaja is never null, so only a positive Id makes this true.
        /// </summary>
        public bool OnkoKayttajatiedot => _kayttaja != null && _kayttaja.Id > 0;
        public DateTime? TunnusPeruttuPvm => _kayttaja.TunnusPeruttuPvm;
        public bool OnkoPeruttu => _kayttaja.TunnusPeruttuPvm.HasValue;
        public bool OnkoOtsikko => !string.IsNullOrEmpty(Otsikko);
        public string Otsikko { get; }
    }
}

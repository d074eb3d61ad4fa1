/*
 * Plain data holder for a mobile card user as returned by the user web repository. It carries
 * identity and membership fields, contact details, credentials, and audit fields for creation,
 * update, passivation and revocation.
 */
using KiltaMobiili.BLL;
using System;

namespace Garvivel.BLL
{
    public class MobiilikorttiKayttaja
    {
        public int Id { get; set; }
        public int OrganisaatioId { get; set; }
        /// <summary>
        /// TahoId and the passivation, revocation and update dates are nullable. The other ints and
        /// dates default to 0 and DateTime.MinValue when unset.
        /// </summary>
        public int? TahoId { get; set; }
        public int RooliId { get; set; }
        public string Etunimi { get; set; }
        public string Sukunimi { get; set; }
        public string Jasennumero { get; set; }
        public string Puhelinnumero { get; set; }
        public string Email { get; set; }
        public string Salasana { get; set; }
        public string AuthToken { get; set; }
        public DateTime Syntymaaika { get; set; }
        public DateTime? Passivointipvm { get; set; }
        public DateTime? TunnusPeruttuPvm { get; set; }
        public DateTime Luotu { get; set; }
        public string Luoja { get; set; }
        public DateTime? Paivitetty { get; set; }
        public string Paivittaja { get; set; }

    }
}

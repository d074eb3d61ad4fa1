/*
 * Plain data record for a contact entry: names, organisation, address, contact channels, social
 * media links, an optional ordering number and nullable timestamps. It holds no logic.
 */
using System;

namespace KiltaMobiili.BLL
{
    public class Yhteystieto
    {
        public virtual int Id { get; set; }
        public string Nimi { get; set; }
        public string Lisanimi { get; set; }
        public string OrganisaatioNimi { get; set; }
        public string Osoite { get; set; }
        public string Email { get; set; }
        public string Puhelin { get; set; }
        public string Lisatiedot { get; set; }
        public string Www { get; set; }
        public string FacebookUrl { get; set; }
        public string InstagramUrl { get; set; }
        public string TwitterUrl { get; set; }
        /// <summary>
        /// Nullable, so any sorting by this value must handle entries where it is not set.
        /// </summary>
        public int? Jarjestys { get; set; }
        public DateTime? Luotu { get; set; }
        public DateTime? Paivitetty { get; set; }
        public DateTime? LiittymisPvm { get; set; }
    }
}

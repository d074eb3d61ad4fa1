/*
 * Plain data record of one event registration: nullable ids and timestamps plus a free-text Info
 * field, with no behaviour.
 */
using System;

namespace KiltaMobiili.BLL
{
    public class Tapahtumailmoittautuminen
    {
        public virtual int Id { get; set; }
        public int? TilaisuusId { get; set; }
        public int? HenkiloId { get; set; }
        public int? OrganisaatioId { get; set; }
        public int? OsallistujatyyppiId { get; set; }
        public DateTime? Ilmoittautunut { get; set; }
        public DateTime? Perunut { get; set; }
        public DateTime? Vahvistuspvm { get; set; }
        public string Info { get; set; }
        public DateTime? Luotu { get; set; }
        public DateTime? Paivitetty { get; set; }
    }
}

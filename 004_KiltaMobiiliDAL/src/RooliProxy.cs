/*
 * Maps Rooli keyed by Id; Henkilo is ignored and is filled by RooliRepository from Taho rows.
 */
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class RooliProxy : Rooli
    {
        [PrimaryKey] public override int Id { get => base.Id; set => base.Id = value; }
        [Ignore] public override Taho Henkilo { get => base.Henkilo; set => base.Henkilo = value; }
    }
}

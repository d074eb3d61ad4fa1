/*
 * Maps Jasenyys keyed by Id; Jasenyhdistys is ignored and is filled by JasenyysRepository from
 * Taho rows.
 */
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class JasenyysProxy : Jasenyys
    {
        [PrimaryKey] public override int Id { get => base.Id; set => base.Id = value; }
        [Ignore] public override Taho Jasenyhdistys { get => base.Jasenyhdistys; set => base.Jasenyhdistys = value; }
    }
}

/*
 * Maps Jasenmaksu for sqlite-net keyed by a non-incremented Id; the Jasenyys object and the
 * MaksuParams dictionary are ignored, so this table neither stores nor restores them.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class JasenmaksuProxy : Jasenmaksu
    {
        [PrimaryKey] public override int Id { get => base.Id; set => base.Id = value; }
        [Ignore] public override Jasenyys Jasenyys { get => base.Jasenyys; set => base.Jasenyys = value; }
        [Ignore] public override Dictionary<string, string> MaksuParams { get => base.MaksuParams; set => base.MaksuParams = value; }
    }
}

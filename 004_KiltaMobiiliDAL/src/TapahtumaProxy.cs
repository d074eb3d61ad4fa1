/*
 * Maps Tapahtuma keyed by Id; the mapping ignores the JarjestajaTyypit list, so this table neither
 * stores nor reads it back.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class TapahtumaProxy : Tapahtuma
    {
        [PrimaryKey] public override int Id { get => base.Id; set => base.Id = value; }
        [Ignore] public override List<Organisaatiotyyppi> JarjestajaTyypit { get => base.JarjestajaTyypit; set => base.JarjestajaTyypit = value; }
    }
}

/*
 * Maps Jasenetukategoria for sqlite-net keyed by Id; Palveluntarjoajat is ignored by the table
 * mapping and is filled by JasenetukategoriaRepository joins instead.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class JasenetukategoriaProxy : Jasenetukategoria
    {
        [PrimaryKey] public override int Id { get => base.Id; set => base.Id = value; }
        [Ignore] public override IEnumerable<TahoJasenpalvelukuvaus> Palveluntarjoajat { get => base.Palveluntarjoajat; set => base.Palveluntarjoajat = value; }
    }
}

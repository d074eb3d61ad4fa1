/*
 * Maps Taho keyed by TahoId; Lisakentat is ignored here and is stored as FieldValue rows by
 * FieldValueRepository.SaveValues.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class TahoProxy : Taho
    {
        [PrimaryKey] public override int TahoId { get => base.TahoId; set => base.TahoId = value; }
        [Ignore] public override ICollection<FieldValue> Lisakentat { get => base.Lisakentat; set => base.Lisakentat = value; }
    }
}

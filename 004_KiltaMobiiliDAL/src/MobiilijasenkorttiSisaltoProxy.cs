/*
 * Maps MobiilijasenkorttiSisalto keyed by Id while ignoring its object links Alakohdat, Kategoria
 * and Parent, so the table holds each row without those objects and
 * MobiilijasenkorttiSisaltoRepository selects rows by the KategoriaId or ParentId columns instead.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class MobiilijasenkorttiSisaltoProxy : MobiilijasenkorttiSisalto
    {
        [PrimaryKey] public override int Id { get => base.Id; set => base.Id = value; }
        [Ignore] public override ICollection<MobiilijasenkorttiSisalto> Alakohdat { get => base.Alakohdat; set => base.Alakohdat = value; }
        [Ignore] public override MobiilijasenkorttiSisaltokategoria Kategoria { get => base.Kategoria; set => base.Kategoria = value; }
        [Ignore] public override MobiilijasenkorttiSisalto Parent { get => base.Parent; set => base.Parent = value; }
    }
}

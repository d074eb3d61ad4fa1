/*
 * Maps LuottamustoimiTehtavaryhma keyed by a nullable Id whose setter stays protected; the
 * Luottamustoimet collection is ignored and is filled by LuottamustoimihenkilotRepository.
 */
using System.Collections.ObjectModel;
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class LuottamustoimihenkilotProxy : LuottamustoimiTehtavaryhma
    {
        [PrimaryKey] public override int? Id { get => base.Id; protected set => base.Id = value; }
        [Ignore] public override ObservableCollection<Luottamustoimi> Luottamustoimet { get => base.Luottamustoimet; set => base.Luottamustoimet = value; }
    }
}

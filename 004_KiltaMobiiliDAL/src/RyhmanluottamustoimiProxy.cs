/*
 * A second Luottamustoimi mapping, giving it its own table keyed by Id.
 */
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class RyhmanluottamustoimiProxy : Luottamustoimi
    {
        [PrimaryKey] public override int Id { get => base.Id; set => base.Id = value; }
    }
}

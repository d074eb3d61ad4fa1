/*
 * Maps FieldValue for sqlite-net with an auto-incremented Id; FieldValueRepository.SaveValues
 * fills a null Id from a stored row with the same Key.
 */
using KiltaMobiili.BLL;
using SQLite;

namespace KiltaMobiili.DAL
{
    public class FieldValueProxy : FieldValue
    {
        public FieldValueProxy()
        { }

        public FieldValueProxy(string key, string value, int tahoId)
            : base(key, value, tahoId)
        {
        }

        [PrimaryKey, AutoIncrement] public override int? Id { get => base.Id; set => base.Id = value; }
    }
}

/*
 * Plain data record with an id, a heading text and a Passiivinen flag.
 */
namespace KiltaMobiili.BLL
{
    public class Tilauskoodi
    {
        public int Id { get; set; }
        public string Otsikko { get; set; }
        public bool Passiivinen { get; set; }
    }
}

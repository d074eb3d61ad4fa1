/*
 * Plain data record that pairs a name with raw image bytes.
 */
namespace KiltaMobiili.BLL
{
    public class Yhdistyskuva
    {
        public virtual int Id { get; set; }
        public string Nimi { get; set; }
        public byte[] Kuva { get; set; }
    }
}

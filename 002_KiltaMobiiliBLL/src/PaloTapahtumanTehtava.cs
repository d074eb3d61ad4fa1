namespace KiltaMobiili.BLL
{
    /// <summary>
    /// Palokalenterin tapahtumassa olevat tehtävät
    /// </summary>
    public class PaloTapahtumanTehtava
    {
        public int Id { get; set; }
        public string Nimi { get; set; }
    }
}

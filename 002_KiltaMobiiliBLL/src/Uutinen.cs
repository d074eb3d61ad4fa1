/*
 * News item model that can be built empty, from an RSS item plus a source string, or from a title,
 * link and image source. The RSS constructor copies the title, description, link and enclosure. If
 * reading the parsed publish date throws, it falls back to parsing the raw date string.
 */
using System;
using KT.Utils.Mobile.Feed.RSS;

namespace KiltaMobiili.BLL
{
    public class Uutinen
    {
        public Uutinen()
        {
        }

        public Uutinen(RSSItem item, string source)
        {
            try
            {
                Pvm = item.PubDate;
            }
            catch (Exception)
            {
                // DateTime.Parse uses the current culture and throws if the raw string cannot be
                // parsed, so in that case the constructor itself fails.
                Pvm = DateTime.Parse(item.PubDateString);
            }

            Otsikko = item.Title;
            Sisalto = item.Description;
            Linkki = item.Link;
            Enclosure = item.Enclosure;
            Source = source;
        }

        public Uutinen(string title, string link, string imageSource)
        {
            Otsikko = title;
            Linkki = link;
            // The image source goes into Source, the same property the RSS constructor fills with
            // its source argument; Pvm, Sisalto and Enclosure stay null.
            Source = imageSource;
        }
        
        public string Source { get; set; }
        public virtual int Id { get; set; }
        public DateTime? Pvm { get; set; }
        public string Otsikko { get; set; }
        public string Sisalto { get; set; }
        public string Linkki { get; set; }
        public Enclosure Enclosure { get; set; }

        public override string ToString()
        {
            return Otsikko;
        }
    }
}

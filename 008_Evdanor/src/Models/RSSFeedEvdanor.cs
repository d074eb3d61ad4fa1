using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evdanor.Models
{
    /// <summary>
    /// Evdanorin oma uutissyöte (RSSPageViewModelEvdanor lukee sen XmlSerializerilla):
    /// juurielementti nodes, jonka jokainen node on yksi uutinen.
    /// </summary>
    [XmlRoot("nodes")]
    public class RSSFeedEvdanor
    {
        [XmlElement("node")]
        public List<RSSNodeEvdanor> Nodes { get; set; } = new List<RSSNodeEvdanor>();
    }

    /// <summary>
    /// Uutinen: otsikko, uutisen osoite ja kuvan polku sivuston juuresta.
    /// </summary>
    public class RSSNodeEvdanor
    {
        [XmlElement("title")]
        public string Title { get; set; }

        [XmlElement("polku")]
        public string Polku { get; set; }

        [XmlElement("kuva")]
        public string Kuva { get; set; }
    }
}

// Stand-in for the RSS part of the maker's KT.Utils.Mobile package, which no registry serves:
// downloads an RSS 2.0 document and parses its channel and items.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace KT.Utils.Mobile.Feed.RSS
{
    public class Enclosure
    {
        public string Url { get; set; }
        public string Type { get; set; }
    }

    public class RSSItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public string PubDateString { get; set; }
        public Enclosure Enclosure { get; set; }

        /// <summary>Parses PubDateString (RFC 822); throws when it can't be read.</summary>
        public DateTime PubDate => DateTimeOffset.Parse(PubDateString.Replace("GMT", "+00:00").Replace("UTC", "+00:00"), CultureInfo.InvariantCulture).LocalDateTime;
    }

    public class RSSChannel
    {
        public string Title { get; set; }
        public string Link { get; set; }
        public string Description { get; set; }
        public List<RSSItem> Items { get; set; } = new List<RSSItem>();
    }

    public class RSSFeed
    {
        public RSSChannel Channel { get; set; }
    }

    public class RSSReader
    {
        private static readonly HttpClient client = new HttpClient();

        public async Task<RSSFeed> ReadFeedAsync(string url, bool useCache)
        {
            var xml = await client.GetStringAsync(url);
            return Parse(xml);
        }

        public static RSSFeed Parse(string xml)
        {
            var channel = XDocument.Parse(xml).Root.Element("channel");
            string Text(XElement e, string name) => e.Element(name)?.Value;
            return new RSSFeed
            {
                Channel = new RSSChannel
                {
                    Title = Text(channel, "title"),
                    Link = Text(channel, "link"),
                    Description = Text(channel, "description"),
                    Items = channel.Elements("item").Select(i => new RSSItem
                    {
                        Title = Text(i, "title"),
                        Description = Text(i, "description"),
                        Link = Text(i, "link"),
                        PubDateString = Text(i, "pubDate"),
                        Enclosure = i.Element("enclosure") == null ? null : new Enclosure
                        {
                            Url = (string)i.Element("enclosure").Attribute("url"),
                            Type = (string)i.Element("enclosure").Attribute("type")
                        }
                    }).ToList()
                }
            };
        }
    }
}

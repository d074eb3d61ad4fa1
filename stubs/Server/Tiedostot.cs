// Stands in for the union's web site and file service: the news feeds (/feed/...), invoice and
// material files (a small PDF made from the stored data) and the app version status (XML).
using KiltaMobiili.BLL;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Server
{
    internal static class Tiedostot
    {
        /// <summary>Path of AsetuksetEvdanor.UutisetRSSFeedUrl; Evdanor's own feed format is served there.</summary>
        public const string EvdanorSyote = "fi/appfeed.xml";

        /// <summary>Site root that Evdanor's view model puts before a news image path.</summary>
        private const string Sivusto = "https://www.jasenliitto.example/";

        public static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        public static void Map(WebApplication app, Store s)
        {
            app.MapGet("/feed/{**polku}", (string polku) =>
            {
                List<UutinenS> uutiset;
                lock (s)
                {
                    uutiset = s.Uutiset.OrderByDescending(x => x.Pvm).ToList();
                }
                var xml = string.Equals(polku?.Trim('/'), EvdanorSyote, StringComparison.OrdinalIgnoreCase) ? Evdanor(uutiset) : Rss(uutiset, polku);
                return Results.Content(xml.Declaration + Environment.NewLine + xml.Root, "application/xml", Encoding.UTF8);
            });
        }

        /// <summary>Evdanor's feed: nodes/node with title, polku (the news address) and kuva (image path from the site root).</summary>
        private static XDocument Evdanor(IEnumerable<UutinenS> uutiset) =>
            new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XElement("nodes", uutiset.Select(u => new XElement("node",
                    new XElement("title", u.Otsikko), new XElement("polku", u.Linkki), new XElement("kuva", u.Kuva)))));

        private static XDocument Rss(IEnumerable<UutinenS> uutiset, string polku) =>
            new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XElement("rss", new XAttribute("version", "2.0"),
                    new XElement("channel",
                        new XElement("title", "Uutiset"),
                        new XElement("link", Sivusto + polku),
                        new XElement("description", "Liiton ja yhdistysten uutiset"),
                        uutiset.Select(u => new XElement("item",
                            new XElement("title", u.Otsikko),
                            new XElement("link", u.Linkki),
                            new XElement("description", u.Sisalto),
                            new XElement("pubDate", (u.Pvm ?? DateTime.Now).ToUniversalTime().ToString("r", CultureInfo.InvariantCulture)),
                            new XElement("guid", u.Linkki),
                            string.IsNullOrEmpty(u.Kuva) ? null : new XElement("enclosure",
                                new XAttribute("url", Sivusto + u.Kuva), new XAttribute("type", "image/jpeg"), new XAttribute("length", 0)))))));

        /// <summary>
        /// VersionStatus reply: the outer StatusCode names a MobileAppVersionStatusCode, computed from the
        /// version sent (a.b.c.d) against the stored lowest and newest versions, unless the store names one (Tila).
        /// </summary>
        public static string Versiotila(Versiotila v, string platform, string version)
        {
            MobileAppVersionStatusCode tila;
            if (string.IsNullOrEmpty(platform) || !Version.TryParse(version, out var annettu))
            {
                tila = MobileAppVersionStatusCode.InvalidVersionNumber;
            }
            else if (annettu < Version.Parse(v.Vahimmaisversio))
            {
                tila = MobileAppVersionStatusCode.PaivitysVaaditaan;
            }
            else if (annettu < Version.Parse(v.Uusinversio))
            {
                tila = MobileAppVersionStatusCode.SuostutellaanPaivityksuetta;
            }
            else
            {
                tila = string.IsNullOrEmpty(v.Tiedote) ? MobileAppVersionStatusCode.PaivitysEiTarvitse : MobileAppVersionStatusCode.ViestiMista;
            }
            var tulos = new ApiResultOfMobileAppVersionStatusxX2II3o5
            {
                Result = new ApiResultOfMobileAppVersionStatusxX2II3o5Result { MobileAppVersionInfo = v.Tiedote ?? v.Uusinversio, MobileAppVersionStatusCode = v.Tila ?? tila.ToString() },
                StatusCode = v.Tila ?? tila.ToString()
            };
            var muisti = new MemoryStream();
            using (var writer = XmlWriter.Create(muisti, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
            {
                new XmlSerializer(typeof(ApiResultOfMobileAppVersionStatusxX2II3o5)).Serialize(writer, tulos);
            }
            return Encoding.UTF8.GetString(muisti.ToArray());
        }

        /// <summary>A one-page PDF (Helvetica, WinAnsi) with a title and lines of text.</summary>
        public static byte[] Pdf(string otsikko, IEnumerable<string> rivit)
        {
            var sisalto = new StringBuilder($"BT /F1 16 Tf 56 780 Td ({Pakene(otsikko)}) Tj /F1 11 Tf 16 TL 0 -30 Td");
            foreach (var rivi in rivit)
            {
                sisalto.Append($" ({Pakene(rivi)}) Tj T*");
            }
            sisalto.Append(" ET");
            var oliot = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                $"<< /Length {sisalto.Length} >>\nstream\n{sisalto}\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var kohdat = new List<int>();
            for (var i = 0; i < oliot.Length; i++)
            {
                kohdat.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{oliot[i]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {oliot.Length + 1}\n0000000000 65535 f \n");
            foreach (var kohta in kohdat)
            {
                pdf.Append($"{kohta:D10} 00000 n \n");
            }
            pdf.Append($"trailer\n<< /Size {oliot.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            // One byte per character (Latin-1), so the string lengths above are byte offsets.
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }

        private static string Pakene(string teksti) =>
            new string((teksti ?? "").Select(ch => ch > 0xFF ? '?' : ch).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
    }
}

// Stands in for the union's member register behind its web API: the data the API serves, loaded from
// seed.json (beside this file, embedded in the assembly) and changed in memory while the server runs;
// given a state file (Program: --state <file>), it starts from that file and writes itself there after each request.
using KiltaMobiili.BLL;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace Server
{
    /// <summary>Marks a property the server keeps for itself; it never goes out in a reply.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PalvelinAttribute : Attribute { }

    /// <summary>A member, a union or an association.</summary>
    public class TahoS : Taho
    {
        [Palvelin] public Organisaatiotyyppi? Tyyppi { get; set; }
        [Palvelin] public int? YlaorganisaatioId { get; set; }
        /// <summary>Birth date, yyyy-MM-dd (Garvivel's sign-in checks it).</summary>
        [Palvelin] public string Syntymaaika { get; set; }
        public bool OnOrganisaatio => Tyyppi.HasValue;
    }

    /// <summary>Garvivel's MobiilikorttiKayttaja (005 BLL), the same JSON fields.</summary>
    public class Kayttaja
    {
        public int Id { get; set; }
        public int OrganisaatioId { get; set; }
        public int? TahoId { get; set; }
        public int RooliId { get; set; }
        public string Etunimi { get; set; }
        public string Sukunimi { get; set; }
        public string Jasennumero { get; set; }
        public string Puhelinnumero { get; set; }
        public string Email { get; set; }
        [Palvelin] public string Salasana { get; set; }
        [Palvelin] public string AuthToken { get; set; }
        public DateTime Syntymaaika { get; set; }
        public DateTime? Passivointipvm { get; set; }
        public DateTime? TunnusPeruttuPvm { get; set; }
        public DateTime Luotu { get; set; }
        public string Luoja { get; set; }
        public DateTime? Paivitetty { get; set; }
        public string Paivittaja { get; set; }
    }

    public class TapahtumaS : Tapahtuma { [Palvelin] public int JarjestajaId { get; set; } }

    public class TarjoajaS : TahoJasenpalvelukuvaus
    {
        [Palvelin] public int LiittoId { get; set; }
        [Palvelin] public int? AlueId { get; set; }
        /// <summary>Uses per member of a Rajoitettu or Arvonta benefit.</summary>
        [Palvelin] public int? Kayttokerrat { get; set; }
    }

    public class JasenmaksuS : Jasenmaksu { [Palvelin] public int JasenyysId { get; set; } }
    public class ViestiS : Mobiiliviesti { [Palvelin] public int? TahoId { get; set; } }
    public class TilauskoodiS : Tilauskoodi { [Palvelin] public string Koodi { get; set; } }
    public class KuvaS : Yhdistyskuva { [Palvelin] public int TahoId { get; set; } }
    public class YhteydenottoS : Yhteydenotto { [Palvelin] public int TahoId { get; set; } [Palvelin] public string Tyyppi { get; set; } }
    public class YViestiS : YhteydenottoViesti { [Palvelin] public int YhteydenottoId { get; set; } }
    public class UutinenS : Uutinen { public string Kuva { get; set; } }

    /// <summary>A member's link to an item: a survey answered, a code ordered, a benefit used.</summary>
    public class Pari { public int TahoId { get; set; } public int Id { get; set; } }

    /// <summary>Tila, when set, is the status name sent in place of the computed one (a newer server may send a name the app does not know).</summary>
    public class Versiotila { public string Vahimmaisversio { get; set; } public string Uusinversio { get; set; } public string Tiedote { get; set; } public string Tila { get; set; } }

    /// <summary>A sign-in; RefreshToken holds the id of the OAuth token chain it belongs to.</summary>
    public class Sessio { public int TahoId; public int? KayttajaId; public DateTime? Vanhenee; public string RefreshToken; }
    public class Koodi { public string Arvo; public int KayttajaId; public DateTime Vanhenee; }

    public class Store
    {
        public Versiotila Versiot { get; set; }
        public List<TahoS> Tahot { get; set; }
        public List<Jasenyys> Jasenyydet { get; set; }
        public List<Rooli> Roolit { get; set; }
        public List<Rooli> Kayttajaroolit { get; set; }
        public List<Kayttaja> Kayttajat { get; set; }
        public List<Luottamustoimi> Luottamustoimet { get; set; }
        public List<AnsiomerkkiTieto> Ansiomerkit { get; set; }
        public List<Alue> Alueet { get; set; }
        public List<Jasenetukategoria> Etukategoriat { get; set; }
        public List<TarjoajaS> Palveluntarjoajat { get; set; }
        public List<Jasenetu> Jasenedut { get; set; }
        public List<Pari> Etujenkaytot { get; set; } = new List<Pari>();
        public List<TapahtumaS> Tapahtumat { get; set; }
        public List<Tapahtumailmoittautuminen> Ilmoittautumiset { get; set; }
        public List<JasenmaksuHinnasto> Hinnastot { get; set; }
        public List<JasenmaksuS> Jasenmaksut { get; set; }
        public List<JasenmaksuvapautuksenSyy> VapautuksenSyyt { get; set; }
        public List<Jasenmaksuvapautus> Vapautukset { get; set; } = new List<Jasenmaksuvapautus>();
        public List<KayttajanAsetus> Asetukset { get; set; }
        public List<Kayttajapalaute> Palautteet { get; set; } = new List<Kayttajapalaute>();
        public List<Kysely> Kyselyt { get; set; }
        public List<Pari> Vastatut { get; set; } = new List<Pari>();
        public List<TilauskoodiS> Tilauskoodit { get; set; }
        public List<Pari> Tilaukset { get; set; }
        public List<ViestiS> Mobiiliviestit { get; set; }
        public List<AppResource> AppResources { get; set; }
        public List<Huomio> Huomiot { get; set; }
        public List<Linkki> Linkit { get; set; }
        public List<Materiaalilaji> Materiaalilajit { get; set; }
        public List<MobiilijasenkorttiSisaltokategoria> Sisaltokategoriat { get; set; }
        public List<MobiilijasenkorttiSisalto> Sisallot { get; set; }
        public List<UutinenS> Uutiset { get; set; }
        public List<KuvaS> Yhdistyskuvat { get; set; }
        public List<YhteydenottoS> Yhteydenotot { get; set; }
        public List<YViestiS> YhteydenottoViestit { get; set; }
        public List<Maa> Maat { get; set; }
        public List<MobiilijasenkorttiMainos> Mainokset { get; set; }
        public List<Ammattiliitto> Ammattiliitot { get; set; }
        public List<Ammattinimike> Ammattinimikkeet { get; set; }
        public List<Lehtitilaus> Lehtitilaukset { get; set; }
        public List<int> Testaajat { get; set; }

        public Dictionary<string, Sessio> Tokenit = new Dictionary<string, Sessio>();
        public Dictionary<string, Sessio> RefreshTokenit = new Dictionary<string, Sessio>();
        /// <summary>Pending one-time codes by member number.</summary>
        [JsonIgnore] public Dictionary<string, Koodi> Koodit = new Dictionary<string, Koodi>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The last one-time code sent (printed on the console in place of the SMS).</summary>
        [JsonIgnore] public string LastCode { get; private set; }
        /// <summary>Keys of the invoice PDF addresses (the client downloads them without a token).</summary>
        [JsonIgnore] public Dictionary<int, string> LaskuAvaimet = new Dictionary<int, string>();
        /// <summary>The state file the store is written to after each request, or null (kept in memory only).</summary>
        [JsonIgnore] public string Tila { get; set; }

        public static readonly TimeSpan AccessTokenAika = TimeSpan.FromHours(1);

        /// <summary>Settings for replies: BLL types as Newtonsoft writes them, server-only fields left out.</summary>
        public static readonly JsonSerializerSettings Ulos = new JsonSerializerSettings { ContractResolver = new UlosResolver() };

        public static Store Load(string seedPath = null)
        {
            string json;
            if (seedPath != null)
            {
                json = File.ReadAllText(seedPath);
            }
            else
            {
                using (var stream = typeof(Store).Assembly.GetManifestResourceStream("seed.json"))
                using (var reader = new StreamReader(stream))
                {
                    json = reader.ReadToEnd();
                }
            }
            var store = JsonConvert.DeserializeObject<Store>(json, new JsonSerializerSettings { Converters = { new SeedDateConverter() } });
            store.Valmistele();
            return store;
        }

        /// <summary>Writes the store, sign-ins included, to its state file (when it has one).</summary>
        public void Tallenna()
        {
            if (Tila != null)
            {
                File.WriteAllText(Tila, JsonConvert.SerializeObject(this, Formatting.Indented));
            }
        }

        /// <summary>Fills the fields that follow from others (names of office holders, tax years, organiser types).</summary>
        private void Valmistele()
        {
            foreach (var t in Luottamustoimet)
            {
                var h = Taho(t.HenkiloId);
                t.HenkilonNimi = h?.KokoNimi;
                t.HenkilonPuhelin = h?.Matkapuhelin ?? h?.Puhelin;
                t.HenkilonEmail = h?.Email;
                t.OrganisaatioNimi = Taho(t.OrganisaatioId)?.KokoNimi;
            }
            foreach (var m in Jasenmaksut.Where(x => string.IsNullOrEmpty(x.Verovuosi)))
            {
                m.Verovuosi = m.Alkupvm.Year.ToString(CultureInfo.InvariantCulture);
            }
            foreach (var t in Tapahtumat)
            {
                var tyyppi = Taho(t.JarjestajaId)?.Tyyppi;
                t.JarjestajaTyypit = tyyppi.HasValue ? new List<Organisaatiotyyppi> { tyyppi.Value } : new List<Organisaatiotyyppi>();
                t.Jarjestaja = t.Jarjestaja ?? Taho(t.JarjestajaId)?.KokoNimi;
            }
        }

        public TahoS Taho(int id) => Tahot.FirstOrDefault(x => x.TahoId == id);

        public TahoS Jasen(string jasennumero) =>
            Tahot.FirstOrDefault(x => !x.OnOrganisaatio && !string.IsNullOrEmpty(jasennumero)
                && (string.Equals(x.Jasentunnus, jasennumero.Trim(), StringComparison.OrdinalIgnoreCase) || x.TahoId.ToString() == jasennumero.Trim()));

        public static bool Voimassa(Jasenyys j) => j.Alkupvm <= DateTime.Now && (!j.Loppupvm.HasValue || j.Loppupvm.Value >= DateTime.Today);

        public IEnumerable<Jasenyys> VoimassaOlevat(int tahoId) => Jasenyydet.Where(x => x.JasenId == tahoId && Voimassa(x));

        public bool JasenyysVoimassa(int tahoId) => VoimassaOlevat(tahoId).Any();

        /// <summary>The organisations a member belongs to, with the unions above them.</summary>
        public HashSet<int> Organisaatiot(int tahoId)
        {
            var ids = new HashSet<int>();
            foreach (var j in VoimassaOlevat(tahoId))
            {
                for (var o = Taho(j.JasenyhdistysId); o != null && ids.Add(o.TahoId); o = o.YlaorganisaatioId.HasValue ? Taho(o.YlaorganisaatioId.Value) : null)
                {
                }
            }
            return ids;
        }

        public static string Satunnainen(int tavut = 24) =>
            Convert.ToBase64String(RandomNumberGenerator.GetBytes(tavut)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        public string UusiToken(int tahoId, int? kayttajaId, DateTime? vanhenee, string refreshToken = null)
        {
            var token = Satunnainen();
            Tokenit[token] = new Sessio { TahoId = tahoId, KayttajaId = kayttajaId, Vanhenee = vanhenee, RefreshToken = refreshToken };
            return token;
        }

        public Sessio Sessio(string token)
        {
            if (string.IsNullOrEmpty(token) || !Tokenit.TryGetValue(token, out var s))
            {
                return null;
            }
            if (s.Vanhenee.HasValue && s.Vanhenee.Value < DateTime.UtcNow)
            {
                Tokenit.Remove(token);
                return null;
            }
            return s;
        }

        /// <summary>Makes a new six-digit code for the user and prints it, standing in for the SMS.</summary>
        public void LahetaKoodi(Kayttaja k)
        {
            var arvo = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
            Koodit[k.Jasennumero] = new Koodi { Arvo = arvo, KayttajaId = k.Id, Vanhenee = DateTime.UtcNow.AddMinutes(15) };
            LastCode = arvo;
            Console.WriteLine($"[SMS {k.Puhelinnumero}] Garvivel: kertakäyttöinen kirjautumiskoodisi on {arvo} (jäsennumero {k.Jasennumero})");
        }

        public static int Seuraava<T>(IEnumerable<T> lista, Func<T, int> id) => lista.Any() ? lista.Max(id) + 1 : 1;

        /// <summary>A copy of a stored item as the client's type, without server-only fields.</summary>
        public static T Kopio<T>(object o) => o == null ? default : JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(o, Ulos));

        private class UlosResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                if (member.GetCustomAttribute<PalvelinAttribute>() != null || (member.Name == nameof(KiltaMobiili.BLL.Taho.Salasana) && typeof(Taho).IsAssignableFrom(member.DeclaringType))
                    || member.Name == nameof(TahoS.OnOrganisaatio))
                {
                    p.Ignored = true;
                }
                return p;
            }
        }

        /// <summary>Seed dates may be written relative to the day the server starts: "today", "today+14", "today-400 18:30".</summary>
        private class SeedDateConverter : JsonConverter
        {
            public override bool CanConvert(Type t) => t == typeof(DateTime) || t == typeof(DateTime?);

            public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }
                if (reader.TokenType == JsonToken.Date)
                {
                    return (DateTime)reader.Value;
                }
                var s = ((string)reader.Value).Trim();
                if (!s.StartsWith("today", StringComparison.Ordinal))
                {
                    return DateTime.Parse(s, CultureInfo.InvariantCulture);
                }
                var osat = s.Substring(5).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var pvm = DateTime.Today;
                if (osat.Length > 0 && (osat[0][0] == '+' || osat[0][0] == '-'))
                {
                    pvm = pvm.AddDays(int.Parse(osat[0], CultureInfo.InvariantCulture));
                    osat = osat.Skip(1).ToArray();
                }
                return osat.Length > 0 ? pvm.Add(TimeSpan.Parse(osat[0], CultureInfo.InvariantCulture)) : pvm;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }
    }
}

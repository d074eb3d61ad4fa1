// Stands in for the union's web API (/api/...) and its sign-in service: every path that 003's web
// repositories, LoginManager, OAuthApi and 005's web repositories call, answered from the Store as JSON
// that Newtonsoft writes from the BLL types, in the envelope {"StatusCode": n, "Result": ...}.
using KiltaMobiili.BLL;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using S = KiltaMobiili.BLL.ApiResultStatusCode;

namespace Server
{
    internal sealed class Api
    {
        private readonly Store s;

        private Api(Store store) { s = store; }

        #region Helpers

        private static IResult Env(object result, S code = S.Ok, int http = 200) =>
            Results.Content(JsonConvert.SerializeObject(new { StatusCode = code, Result = result }, Store.Ulos), "application/json", Encoding.UTF8, http);

        private static IResult Virhe(int http, S code) => Env(null, code, http);

        private static string Q(HttpContext c, string key) => c.Request.Query[key].ToString();

        private static int? QInt(HttpContext c, string key) => int.TryParse(Q(c, key), out var i) ? i : (int?)null;

        private static bool QBool(HttpContext c, string key, bool oletus) => bool.TryParse(Q(c, key), out var b) ? b : oletus;

        private static bool Sama(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        private static async Task<string> Raaka(HttpContext c)
        {
            using (var reader = new StreamReader(c.Request.Body, Encoding.UTF8))
            {
                return await reader.ReadToEndAsync();
            }
        }

        /// <summary>Fields of a form (urlencoded or multipart) or of a JSON object, keys case-insensitive.</summary>
        private static async Task<Dictionary<string, string>> Lomake(HttpContext c)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (c.Request.HasFormContentType)
            {
                foreach (var kv in await c.Request.ReadFormAsync())
                {
                    d[kv.Key] = kv.Value.ToString();
                }
                return d;
            }
            try
            {
                foreach (var p in JObject.Parse(await Raaka(c)).Properties())
                {
                    d[p.Name] = p.Value.ToString();
                }
            }
            catch (JsonException)
            {
            }
            return d;
        }

        /// <summary>The session of the bearer header or of the authToken query key; null without a valid one.</summary>
        private Sessio Tunnista(HttpContext c)
        {
            var auth = c.Request.Headers.Authorization.ToString();
            var sessio = auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? s.Sessio(auth.Substring(7).Trim()) : null;
            return sessio ?? s.Sessio(Q(c, "authToken"));
        }

        private IResult Suojattu(HttpContext c, Func<Sessio, IResult> f)
        {
            lock (s)
            {
                var sessio = Tunnista(c);
                return sessio == null ? Virhe(401, S.TokenExpired) : f(sessio);
            }
        }

        /// <summary>GET that needs a token.</summary>
        private void Get(WebApplication app, string path, Func<HttpContext, Sessio, IResult> f) =>
            app.MapGet(path, (HttpContext c) => Suojattu(c, se => f(c, se)));

        /// <summary>POST that needs a token, with a JSON body of type T (400 when it does not parse).</summary>
        private void Post<T>(WebApplication app, string path, Func<HttpContext, Sessio, T, IResult> f) =>
            app.MapPost(path, async (HttpContext c) =>
            {
                var raaka = await Raaka(c);
                return Suojattu(c, se =>
                {
                    T body;
                    try
                    {
                        body = string.IsNullOrWhiteSpace(raaka) ? default : JsonConvert.DeserializeObject<T>(raaka);
                    }
                    catch (JsonException)
                    {
                        return Virhe(400, S.InvalidQuery);
                    }
                    return f(c, se, body);
                });
            });

        private Taho TahoUlos(int id) => Store.Kopio<Taho>(s.Taho(id));

        private Jasenyys JasenyysUlos(Jasenyys j)
        {
            var k = Store.Kopio<Jasenyys>(j);
            k.Jasenyhdistys = TahoUlos(j.JasenyhdistysId);
            return k;
        }

        /// <summary>403 when the member may not sign in (membership ended, card revoked); else null.</summary>
        private IResult Este(TahoS j)
        {
            if (j.MobiilikortinKayttooikeusPeruttuPvm.HasValue && j.MobiilikortinKayttooikeusPeruttuPvm.Value <= DateTime.Now)
            {
                return Virhe(403, S.CredentialsRevoked);
            }
            return s.JasenyysVoimassa(j.TahoId) ? null : Virhe(403, S.JasenyysPaattynyt);
        }

        private static bool PuhelinKelpaa(string puhelin) => puhelin != null && Regex.IsMatch(puhelin, @"^\+?[0-9][0-9 \-]{6,18}$");

        private static bool Tasmaa(string salasana, string annettu) =>
            !string.IsNullOrEmpty(salasana) && annettu != null && (annettu == salasana || WebUtility.UrlDecode(annettu) == salasana);

        #endregion

        public static void Map(WebApplication app, Store store) => new Api(store).MapAll(app);

        private void MapAll(WebApplication app)
        {
            MapKirjautuminen(app);
            MapJasen(app);
            MapEdut(app);
            MapMaksut(app);
            MapSisallot(app);
            MapGarvivel(app);
            app.Map("/api/{**polku}", () => Virhe(404, S.InvalidQuery));
        }

        #region Sign-in: Login, login (OAuth), logout, register, taho

        private void MapKirjautuminen(WebApplication app)
        {
            app.MapGet("/api/Login", (HttpContext c) =>
            {
                lock (s)
                {
                    var q = c.Request.Query;
                    if (q.ContainsKey("username"))
                    {
                        return Kirjaudu(Q(c, "username"), Q(c, "password"));
                    }
                    if (q.ContainsKey("syntymaaika"))
                    {
                        return GarvivelTila(Q(c, "jasennumero"), Q(c, "syntymaaika"), Q(c, "sukunimi"));
                    }
                    if (q.ContainsKey("OnkoKayttajaRekisterissa"))
                    {
                        var j = s.Jasen(Q(c, "jasennumero"));
                        return Env(j != null && (Sama(j.Email, Q(c, "email")) || Numero(j.Matkapuhelin) == Numero(Q(c, "puhelin")) && Numero(j.Matkapuhelin) != ""));
                    }
                    if (q.ContainsKey("tahoId"))
                    {
                        var sessio = Tunnista(c);
                        return sessio == null || sessio.TahoId != QInt(c, "tahoId") ? Virhe(401, S.TokenExpired) : Env(TahoUlos(sessio.TahoId));
                    }
                    return Virhe(400, S.InvalidQuery);
                }
            });

            app.MapPost("/api/Login", async (HttpContext c) =>
            {
                var d = await Lomake(c);
                lock (s)
                {
                    return OAuth(d);
                }
            });

            app.MapPost("/api/logout", async (HttpContext c) =>
            {
                var raaka = (await Raaka(c)).Trim();
                string refresh;
                try
                {
                    refresh = JsonConvert.DeserializeObject<string>(raaka);
                }
                catch (JsonException)
                {
                    refresh = raaka.Trim('"');
                }
                lock (s)
                {
                    // Ends the whole sign-in: every access and refresh token issued since the password grant.
                    var loytyi = refresh != null && s.RefreshTokenit.ContainsKey(refresh);
                    var ketju = loytyi ? s.RefreshTokenit[refresh].RefreshToken : null;
                    foreach (var t in s.Tokenit.Where(x => loytyi && x.Value.RefreshToken == ketju).Select(x => x.Key).ToList())
                    {
                        s.Tokenit.Remove(t);
                    }
                    foreach (var t in s.RefreshTokenit.Where(x => loytyi && x.Value.RefreshToken == ketju).Select(x => x.Key).ToList())
                    {
                        s.RefreshTokenit.Remove(t);
                    }
                    return Env(loytyi);
                }
            });

            // LoginManager.RegisterUser: asks for credentials; when the details match, a new password is
            // made and "mailed" (printed).
            app.MapGet("/api/register", (HttpContext c) =>
            {
                lock (s)
                {
                    var j = s.Jasen(Q(c, "jasennumero"));
                    var ok = j != null && Sama(j.Postinumero, Q(c, "postinumero"))
                        && (Sama(j.Email, Q(c, "email")) || (Numero(j.Matkapuhelin) != "" && Numero(j.Matkapuhelin) == Numero(Q(c, "puhelin"))));
                    if (ok)
                    {
                        j.Salasana = Store.Satunnainen(6);
                        Console.WriteLine($"[sähköposti {j.Email}] Jäsennumero {j.Jasentunnus}, uusi salasana {j.Salasana}");
                    }
                    return Env(ok);
                }
            });

            // OAuthApi.RegisterUser: the member sets a password, checked against surname and postcode.
            app.MapPost("/api/register", async (HttpContext c) =>
            {
                Kirjautumistiedot k;
                try
                {
                    k = JsonConvert.DeserializeObject<Kirjautumistiedot>(await Raaka(c));
                }
                catch (JsonException)
                {
                    return Virhe(400, S.InvalidQuery);
                }
                lock (s)
                {
                    var j = s.Jasen(k?.JasenId);
                    if (j == null)
                    {
                        return Virhe(404, S.NotRegistered);
                    }
                    if (!Sama(j.Sukunimi, k.Sukunimi) || !Sama(j.Postinumero, k.Postinumero) || string.IsNullOrWhiteSpace(k.Salasana))
                    {
                        return Virhe(400, S.InvalidCredentials);
                    }
                    j.Salasana = k.Salasana;
                    if (!string.IsNullOrWhiteSpace(k.Sahkoposti)) j.Email = k.Sahkoposti;
                    if (!string.IsNullOrWhiteSpace(k.Puhelinnumero)) j.Matkapuhelin = k.Puhelinnumero;
                    return Env(true);
                }
            });

            Get(app, "/api/Taho", (c, se) => Env(TahoUlos(se.TahoId)));
            Get(app, "/api/Taho/{id:int}", (c, se) =>
            {
                var id = Convert.ToInt32(c.Request.RouteValues["id"], CultureInfo.InvariantCulture);
                return id == se.TahoId || s.Organisaatiot(se.TahoId).Contains(id) ? Env(TahoUlos(id)) : Virhe(404, S.InvalidQuery);
            });
            Get(app, "/api/Taho/Logoff", (c, se) =>
            {
                foreach (var t in s.Tokenit.Where(x => x.Value == se).Select(x => x.Key).ToList())
                {
                    s.Tokenit.Remove(t);
                }
                return Env(true);
            });
            Post<string>(app, "/api/Taho/UpdatePushToken", (c, se, token) =>
            {
                if (string.IsNullOrWhiteSpace(token))
                {
                    return Virhe(400, S.InvalidQuery);
                }
                s.Taho(se.TahoId).PushToken = token;
                return Env(true);
            });
            // Member data update (Save of a Taho): the contact fields a member may change.
            Post<Taho>(app, "/api/Taho", (c, se, t) =>
            {
                if (t == null || (t.TahoId != 0 && t.TahoId != se.TahoId))
                {
                    return Virhe(400, S.InvalidQuery);
                }
                var j = s.Taho(se.TahoId);
                if (!j.Muokkausoikeus)
                {
                    return Virhe(403, S.InvalidCredentials);
                }
                j.Postiosoite = t.Postiosoite; j.Postinumero = t.Postinumero; j.Postitoimipaikka = t.Postitoimipaikka;
                j.Email = t.Email; j.Email2 = t.Email2; j.Puhelin = t.Puhelin; j.Matkapuhelin = t.Matkapuhelin;
                j.MaaId = t.MaaId ?? j.MaaId;
                j.MaaNimi = s.Maat.FirstOrDefault(x => x.Id == j.MaaId)?.MaanNimi ?? j.MaaNimi;
                // The member's own extra fields (e.g. Evdanor's TehtavaEmail), matched by key.
                foreach (var f in (t.Lisakentat ?? new List<FieldValue>()).Where(x => x.TahoId == 0 || x.TahoId == j.TahoId))
                {
                    var kentta = j.Lisakentat?.FirstOrDefault(x => x.Key == f.Key);
                    if (kentta == null)
                    {
                        kentta = new FieldValue(f.Key, null, j.TahoId) { Id = Store.Seuraava(s.Tahot.SelectMany(x => x.Lisakentat ?? new List<FieldValue>()), x => x.Id ?? 0) };
                        (j.Lisakentat ??= new List<FieldValue>()).Add(kentta);
                    }
                    kentta.Value = f.Value;
                }
                j.Paivitetty = DateTime.Now;
                return Env(TahoUlos(j.TahoId));
            });
        }

        private static string Numero(string puhelin) => new string((puhelin ?? "").Where(char.IsDigit).ToArray());

        /// <summary>Login GET: member number (or TahoId) and password, or a Garvivel one-time code as the password.</summary>
        private IResult Kirjaudu(string username, string password)
        {
            var j = s.Jasen(username);
            if (j == null)
            {
                return Virhe(401, S.InvalidCredentials);
            }
            int? kayttajaId;
            if (s.Koodit.TryGetValue(username.Trim(), out var koodi) && koodi.Arvo == password?.Trim() && koodi.Vanhenee > DateTime.UtcNow)
            {
                s.Koodit.Remove(username.Trim());
                kayttajaId = koodi.KayttajaId;
            }
            else if (Tasmaa(j.Salasana, password))
            {
                kayttajaId = s.Kayttajat.FirstOrDefault(x => x.TahoId == j.TahoId)?.Id;
            }
            else
            {
                return Virhe(401, S.InvalidCredentials);
            }
            var este = Este(j);
            if (este != null)
            {
                return este;
            }
            var taho = TahoUlos(j.TahoId);
            taho.AuthToken = s.UusiToken(j.TahoId, kayttajaId, null);
            taho.TokenType = TokenType.Ordinary;
            return Env(taho);
        }

        /// <summary>The OAuth token endpoint: grants password and refresh_token; tokens at top level.</summary>
        private IResult OAuth(Dictionary<string, string> d)
        {
            d.TryGetValue("grant_type", out var grant);
            int tahoId;
            // Tokens of one sign-in share a chain id (kept in Sessio.RefreshToken), so logout ends them all.
            var ketju = Store.Satunnainen();
            if (grant == "password")
            {
                d.TryGetValue("username", out var username);
                d.TryGetValue("password", out var password);
                var j = s.Jasen(username);
                // An old sign-in token of the same member is taken as its password (Evdanor's
                // LoginDirectlyByUsingOldCredentials).
                var ok = j != null && (Tasmaa(j.Salasana, password)
                    || s.Sessio(password)?.TahoId == j.TahoId || s.Sessio(WebUtility.UrlDecode(password ?? ""))?.TahoId == j.TahoId);
                if (!ok)
                {
                    return OAuthVirhe(401, "invalid_grant");
                }
                if (Este(j) != null)
                {
                    return OAuthVirhe(403, "membership_expired");
                }
                tahoId = j.TahoId;
            }
            else if (grant == "refresh_token")
            {
                d.TryGetValue("refresh_token", out var vanha);
                if (vanha == null || !s.RefreshTokenit.TryGetValue(vanha, out var r) || r.Vanhenee < DateTime.UtcNow)
                {
                    return OAuthVirhe(400, "invalid_grant");
                }
                // A refresh token is used once; access tokens already issued stay valid until they expire.
                s.RefreshTokenit.Remove(vanha);
                tahoId = r.TahoId;
                ketju = r.RefreshToken;
            }
            else
            {
                return OAuthVirhe(400, "unsupported_grant_type");
            }
            var refresh = Store.Satunnainen();
            s.RefreshTokenit[refresh] = new Sessio { TahoId = tahoId, Vanhenee = DateTime.UtcNow.AddDays(30), RefreshToken = ketju };
            var access = s.UusiToken(tahoId, s.Kayttajat.FirstOrDefault(x => x.TahoId == tahoId)?.Id, DateTime.UtcNow.Add(Store.AccessTokenAika), ketju);
            var malli = new OAuthLoginModel { AccessToken = access, TokenType = "bearer", Expires = (int)Store.AccessTokenAika.TotalSeconds, RefreshToken = refresh };
            return Results.Content(JsonConvert.SerializeObject(malli), "application/json", Encoding.UTF8, 200);
        }

        private static IResult OAuthVirhe(int http, string virhe) =>
            Results.Content(JsonConvert.SerializeObject(new { error = virhe }), "application/json", Encoding.UTF8, http);

        #endregion

        #region The member's own data

        private void MapJasen(WebApplication app)
        {
            Get(app, "/api/Jasenyys", (c, se) =>
                Env(s.Jasenyydet.Where(x => x.JasenId == se.TahoId).OrderBy(x => x.Alkupvm).Select(JasenyysUlos).ToList()));

            Get(app, "/api/KayttajanAsetus", (c, se) => Env(s.Asetukset.Where(x => x.KayttajaId == se.TahoId).ToList()));

            Get(app, "/api/Ansiomerkki", (c, se) => Env(s.Ansiomerkit.Where(x => x.TahoId == se.TahoId).OrderBy(x => x.Myonnettypvm).ToList()));

            Get(app, "/api/Luottamustoimi", (c, se) =>
            {
                var orgs = s.Organisaatiot(se.TahoId);
                return Env(s.Luottamustoimet.Where(x => orgs.Contains(x.OrganisaatioId)).OrderBy(x => x.OrderBy).ToList());
            });

            // Groups of the people in positions of trust: one group per organisation of the member.
            Get(app, "/api/TyopaikanLuottamustoimihenkilot/Ryhmat", (c, se) =>
                Env(s.Organisaatiot(se.TahoId).Select(s.Taho)
                    .Select(o => new LuottamustoimiTehtavaryhma
                    {
                        TehtavaryhmaOtsikko = o.KokoNimi,
                        TehtavaryhmaTyyppi = (int)o.Tyyppi,
                        Luottamustoimet = new System.Collections.ObjectModel.ObservableCollection<Luottamustoimi>(
                            s.Luottamustoimet.Where(x => x.OrganisaatioId == o.TahoId).OrderBy(x => x.OrderBy))
                    })
                    .Where(x => x.Luottamustoimet.Any()).ToList()));

            Get(app, "/api/Rooli/GetAllByMemberId", (c, se) =>
            {
                var orgs = s.Organisaatiot(se.TahoId);
                return Env(s.Roolit.Where(x => orgs.Contains(x.OrganisaatioId)).Select(r =>
                {
                    var k = Store.Kopio<Rooli>(r);
                    k.Henkilo = TahoUlos(r.HenkiloId);
                    return k;
                }).ToList());
            });

            // Contacts: the member's union and associations, filtered by repeated organisaatiotyyppi keys.
            Get(app, "/api/Yhteystieto", (c, se) =>
            {
                var tyypit = c.Request.Query["organisaatiotyyppi"].Select(x => int.TryParse(x, out var i) ? i : 0).ToList();
                return Env(s.Organisaatiot(se.TahoId).Select(s.Taho)
                    .Where(o => tyypit.Count == 0 || tyypit.Contains((int)o.Tyyppi))
                    .OrderBy(o => (int)o.Tyyppi).ThenBy(o => o.KokoNimi)
                    .Select((o, i) => new Yhteystieto
                    {
                        Id = o.TahoId,
                        Nimi = o.KokoNimi,
                        Lisanimi = o.Lisanimi,
                        OrganisaatioNimi = o.YlaorganisaatioId.HasValue ? s.Taho(o.YlaorganisaatioId.Value)?.KokoNimi : o.KokoNimi,
                        Osoite = o.Postiosoite + ", " + o.Postinumero + " " + o.Postitoimipaikka,
                        Email = o.Email,
                        Puhelin = o.Puhelin,
                        Lisatiedot = o.Lisatiedot,
                        Www = o.Www,
                        Jarjestys = i + 1,
                        Luotu = o.Luotu,
                        Paivitetty = o.Paivitetty,
                        LiittymisPvm = s.Jasenyydet.Where(x => x.JasenId == se.TahoId && x.JasenyhdistysId == o.TahoId).Select(x => (DateTime?)x.Alkupvm).Min()
                    }).ToList());
            });

            Get(app, "/api/Yhdistyskuva", (c, se) =>
            {
                var orgs = s.Organisaatiot(se.TahoId);
                return Env(s.Yhdistyskuvat.Where(x => orgs.Contains(x.TahoId)).ToList());
            });

            Get(app, "/api/Yhteydenotto/{tyyppi}", (c, se) =>
                Env(s.Yhteydenotot.Where(x => x.TahoId == se.TahoId && Sama(x.Tyyppi, Convert.ToString(c.Request.RouteValues["tyyppi"], CultureInfo.InvariantCulture)))
                    .OrderByDescending(x => x.Jatetty).ToList()));

            Get(app, "/api/YhteydenottoViesti/{id:int}", (c, se) =>
            {
                var id = Convert.ToInt32(c.Request.RouteValues["id"], CultureInfo.InvariantCulture);
                var y = s.Yhteydenotot.FirstOrDefault(x => x.Id == id && x.TahoId == se.TahoId);
                if (y == null)
                {
                    return Virhe(404, S.InvalidQuery);
                }
                y.LoytyyUusiaViesteja = false;
                return Env(s.YhteydenottoViestit.Where(x => x.YhteydenottoId == id).OrderBy(x => x.Lahetetty).ToList());
            });

            // Messages newer than the given message id or time (all when the value is empty).
            Get(app, "/api/Mobiiliviesti", (c, se) =>
            {
                var viimeisin = QInt(c, "viimeisinViestiId");
                var aika = DateTime.TryParse(Q(c, "viimeksiHaettuPvm"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var a) ? a : (DateTime?)null;
                return Env(s.Mobiiliviestit
                    .Where(x => (x.TahoId == null || x.TahoId == se.TahoId)
                        && (!viimeisin.HasValue || x.Id > viimeisin.Value)
                        && (!aika.HasValue || (x.Paivitetty ?? x.Luotu) > aika.Value))
                    .OrderBy(x => x.Id).ToList());
            });

            Post<Kayttajapalaute>(app, "/api/Kayttajapalaute", (c, se, p) =>
            {
                if (p == null || string.IsNullOrWhiteSpace(p.Palaute))
                {
                    return Virhe(400, S.InvalidQuery);
                }
                p.Id = Store.Seuraava(s.Palautteet, x => x.Id);
                p.KayttajaId = se.TahoId;
                p.Pvm = DateTime.Now;
                s.Palautteet.Add(p);
                Console.WriteLine($"[palaute {p.Id}] jäseneltä {se.TahoId} saajalle {p.SaajaId}: {p.Palaute}");
                return Env(p);
            });

            Get(app, "/api/Tapahtuma", (c, se) =>
            {
                var orgs = s.Organisaatiot(se.TahoId);
                return Env(s.Tapahtumat.Where(x => orgs.Contains(x.JarjestajaId)).OrderBy(x => x.Alkupvm).ToList());
            });

            Get(app, "/api/Tapahtumailmoittautuminen", (c, se) =>
            {
                var tapahtumaId = QInt(c, "tapahtumaId");
                return Env(s.Ilmoittautumiset.Where(x => x.HenkiloId == se.TahoId && (!tapahtumaId.HasValue || x.TilaisuusId == tapahtumaId)).ToList());
            });

            // Sign-up (new) or a change to the member's own sign-up (cancel with Perunut).
            Post<Tapahtumailmoittautuminen>(app, "/api/Tapahtumailmoittautuminen", (c, se, i) =>
            {
                var tapahtuma = s.Tapahtumat.FirstOrDefault(x => x.Id == i?.TilaisuusId);
                if (tapahtuma == null || !s.Organisaatiot(se.TahoId).Contains(tapahtuma.JarjestajaId))
                {
                    return Virhe(404, S.InvalidQuery);
                }
                var vanha = s.Ilmoittautumiset.FirstOrDefault(x => x.Id == i.Id && i.Id > 0 && x.HenkiloId == se.TahoId);
                if (vanha != null)
                {
                    vanha.Info = i.Info;
                    vanha.OsallistujatyyppiId = i.OsallistujatyyppiId;
                    vanha.Perunut = i.Perunut;
                    vanha.Paivitetty = DateTime.Now;
                    return Env(vanha);
                }
                if (!tapahtuma.VoikoIlmoittautua)
                {
                    return Virhe(400, S.ItemExpired);
                }
                if (s.Ilmoittautumiset.Any(x => x.TilaisuusId == tapahtuma.Id && x.HenkiloId == se.TahoId && !x.Perunut.HasValue))
                {
                    return Virhe(400, S.AlreadyExists);
                }
                if (tapahtuma.MaksimiOsallistujamaara.HasValue
                    && s.Ilmoittautumiset.Count(x => x.TilaisuusId == tapahtuma.Id && !x.Perunut.HasValue) >= tapahtuma.MaksimiOsallistujamaara.Value)
                {
                    return Virhe(409, S.ItemExpired);
                }
                i.Id = Store.Seuraava(s.Ilmoittautumiset, x => x.Id);
                i.HenkiloId = se.TahoId;
                i.OrganisaatioId = tapahtuma.JarjestajaId;
                i.Ilmoittautunut = i.Luotu = DateTime.Now;
                i.Perunut = null;
                s.Ilmoittautumiset.Add(i);
                return Env(i);
            });

            Get(app, "/api/Kysely", (c, se) =>
                Env(s.Kyselyt.Where(x => x.Alkupvm <= DateTime.Now && x.Loppupvm >= DateTime.Now
                    && !s.Vastatut.Any(v => v.TahoId == se.TahoId && v.Id == x.Id)).ToList()));

            app.MapPost("/api/Kysely/{id:int}", (HttpContext c, int id) => Suojattu(c, se =>
            {
                if (!s.Kyselyt.Any(x => x.Id == id))
                {
                    return Virhe(404, S.InvalidQuery);
                }
                if (!s.Vastatut.Any(v => v.TahoId == se.TahoId && v.Id == id))
                {
                    s.Vastatut.Add(new Pari { TahoId = se.TahoId, Id = id });
                }
                return Env(true);
            }));

            Get(app, "/api/tilauskoodi", (c, se) =>
                Env(s.Tilaukset.Where(x => x.TahoId == se.TahoId).Select(x => Store.Kopio<Tilauskoodi>(s.Tilauskoodit.First(t => t.Id == x.Id))).ToList()));

            app.MapPost("/api/tilauskoodi/{koodi}", (HttpContext c, string koodi) => Suojattu(c, se =>
            {
                var t = s.Tilauskoodit.FirstOrDefault(x => Sama(x.Koodi, koodi));
                if (t == null)
                {
                    return Virhe(404, S.StatusErrorInvalidRequest);
                }
                if (t.Passiivinen)
                {
                    return Virhe(400, S.ItemExpired);
                }
                if (s.Tilaukset.Any(x => x.TahoId == se.TahoId && x.Id == t.Id))
                {
                    return Virhe(400, S.AlreadyExists);
                }
                s.Tilaukset.Add(new Pari { TahoId = se.TahoId, Id = t.Id });
                return Env(Store.Kopio<Tilauskoodi>(t));
            }));

            app.MapDelete("/api/tilauskoodi/{id:int}", (HttpContext c, int id) => Suojattu(c, se =>
                s.Tilaukset.RemoveAll(x => x.TahoId == se.TahoId && x.Id == id) > 0 ? Env(true) : Virhe(404, S.InvalidQuery)));

            Get(app, "/api/lehtitilaus", (c, se) => Env(s.Lehtitilaukset.Where(x => x.SaajaId == se.TahoId).ToList()));

            app.MapDelete("/api/lehtitilaus/{id:int}", (HttpContext c, int id) => Suojattu(c, se =>
                s.Lehtitilaukset.RemoveAll(x => x.SaajaId == se.TahoId && x.Id == id) > 0 ? Env(true) : Virhe(404, S.InvalidQuery)));

            Get(app, "/api/Testaaja", (c, se) => Env(s.Testaajat.Contains(se.TahoId)));
        }

        #endregion

        #region Benefits

        private void MapEdut(WebApplication app)
        {
            Get(app, "/api/Alue", (c, se) => Env(s.Alueet));

            // Benefit categories with the providers the member sees: the union's (liitto), the
            // associations' (yhdistykset, limited to yhdistysIdt when given) and an area's (alueId).
            Get(app, "/api/Jasenetukategoria", (c, se) =>
            {
                var orgs = s.Organisaatiot(se.TahoId);
                var kaikki = !c.Request.Query.ContainsKey("liitto") && !c.Request.Query.ContainsKey("yhdistykset") && !c.Request.Query.ContainsKey("alueId");
                var liitto = QBool(c, "liitto", kaikki);
                var yhdistykset = QBool(c, "yhdistykset", kaikki);
                var idt = Q(c, "yhdistysIdt").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => int.TryParse(x, out var i) ? i : 0).ToList();
                var alue = QInt(c, "alueId");
                var tarjoajat = s.Palveluntarjoajat.Where(p => orgs.Contains(p.LiittoId) && (
                    (liitto && p.YhdistysId == null)
                    || (yhdistykset && p.YhdistysId.HasValue && (idt.Count == 0 ? orgs.Contains(p.YhdistysId.Value) : idt.Contains(p.YhdistysId.Value)))
                    || (alue.HasValue && p.AlueId == alue))).ToList();
                return Env(s.Etukategoriat.Select(k => new Jasenetukategoria
                {
                    Id = k.Id,
                    Nimi = k.Nimi,
                    Palveluntarjoajat = tarjoajat.Where(p => p.ToimialaId == k.Id).OrderBy(p => p.Jarjestys).Select(p => TarjoajaUlos(p, se.TahoId)).ToList()
                }).Where(k => k.Palveluntarjoajat.Any()).ToList());
            });

            // Use of a benefit; a limited one (Rajoitettu, Arvonta) answers 409 once used up.
            app.MapPost("/api/Jasenetukategoria/{id:int}", (HttpContext c, int id) => Suojattu(c, se =>
            {
                var p = s.Palveluntarjoajat.FirstOrDefault(x => x.Id == id && s.Organisaatiot(se.TahoId).Contains(x.LiittoId));
                if (p == null)
                {
                    return Virhe(404, S.InvalidQuery);
                }
                var jaljella = TarjoajaUlos(p, se.TahoId).KayttoKertoja;
                if (jaljella <= 0)
                {
                    return Virhe(409, S.ItemExpired);
                }
                s.Etujenkaytot.Add(new Pari { TahoId = se.TahoId, Id = id });
                Console.WriteLine($"[etu] jäsen {se.TahoId} käytti edun {id} ({p.TarjoajanNimi})");
                return Env(jaljella.HasValue ? jaljella - 1 : null);
            }));

            Get(app, "/api/Jasenetu", (c, se) =>
            {
                var id = QInt(c, "palvelukuvausId");
                return Env(s.Jasenedut.Where(x => x.PalvelukuvausId == id).OrderBy(x => x.Jarjestys).ToList());
            });
        }

        /// <summary>A provider as the member sees it: uses left and whether it has benefits listed.</summary>
        private TahoJasenpalvelukuvaus TarjoajaUlos(TarjoajaS p, int tahoId)
        {
            var k = Store.Kopio<TahoJasenpalvelukuvaus>(p);
            var rajattu = p.Tyyppi == JasenetuTyyppi.Rajoitettu || p.Tyyppi == JasenetuTyyppi.Arvonta;
            k.KayttoKertoja = rajattu ? Math.Max(0, (p.Kayttokerrat ?? 1) - s.Etujenkaytot.Count(x => x.TahoId == tahoId && x.Id == p.Id)) : (int?)null;
            k.OnkoEtujaMerkitty = s.Jasenedut.Any(x => x.PalvelukuvausId == p.Id);
            return k;
        }

        #endregion

        #region Fees, invoices and exemptions

        private void MapMaksut(WebApplication app)
        {
            Func<HttpContext, Sessio, IResult> maksut = (c, se) =>
            {
                var jasenyydet = s.Jasenyydet.Where(x => x.JasenId == se.TahoId).ToDictionary(x => x.Id);
                var osoite = $"{c.Request.Scheme}://{c.Request.Host}/files/lasku/";
                return Env(s.Jasenmaksut.Where(x => jasenyydet.ContainsKey(x.JasenyysId)).OrderByDescending(x => x.Alkupvm).Select(m =>
                {
                    var k = Store.Kopio<Jasenmaksu>(m);
                    // An exemption is the member's, not a membership's (the app names it by its type then).
                    k.Jasenyys = m.Tyyppi == JasenmaksuTyyppi.Maksuvapautus ? null : JasenyysUlos(jasenyydet[m.JasenyysId]);
                    if (m.Tyyppi == JasenmaksuTyyppi.Lasku)
                    {
                        if (!s.LaskuAvaimet.TryGetValue(m.Id, out var avain))
                        {
                            s.LaskuAvaimet[m.Id] = avain = Store.Satunnainen(12);
                        }
                        k.LaskutiedostoUrl = osoite + m.Id + "/" + avain + ".pdf";
                    }
                    return k;
                }).ToList());
            };
            Get(app, "/api/Jasenmaksutiedot", maksut);
            Get(app, "/api/Jasenmaksu", maksut);

            // The invoice PDF (the address carries its key; the client downloads it without a token).
            app.MapGet("/files/lasku/{id:int}/{avain}.pdf", (int id, string avain) =>
            {
                lock (s)
                {
                    var m = s.Jasenmaksut.FirstOrDefault(x => x.Id == id);
                    if (m == null || !s.LaskuAvaimet.TryGetValue(id, out var oikea) || oikea != avain)
                    {
                        return Results.NotFound();
                    }
                    var jasenyys = s.Jasenyydet.First(x => x.Id == m.JasenyysId);
                    var jasen = s.Taho(jasenyys.JasenId);
                    var summa = (m.Summa ?? 0).ToString("0.00", CultureInfo.GetCultureInfo("fi-FI"));
                    return Results.File(Tiedostot.Pdf($"Lasku {m.Id}", new[]
                    {
                        $"Laskuttaja: {s.Taho(jasenyys.JasenyhdistysId)?.KokoNimi}",
                        $"Maksaja: {jasen?.KokoNimi}, jäsennumero {jasen?.Jasentunnus}",
                        $"Jäsenmaksu {m.Alkupvm:d.M.yyyy} - {m.Loppupvm:d.M.yyyy}",
                        $"Summa: {summa} EUR",
                        $"Viitenumero: {Viite(jasen?.TahoId ?? 0)}",
                        $"Tila: {m.Tila}"
                    }), "application/pdf");
                }
            });

            Get(app, "/api/jasenmaksuHinnasto", (c, se) =>
            {
                var h = Hinnasto(DateTime.Today.Year + (QInt(c, "vuosiOffSet") ?? 0));
                return h == null ? Virhe(404, S.InvalidQuery) : Env(h);
            });

            // Fee calculator: the monthly fee is a share of the salary within the price list's bounds.
            Get(app, "/api/ItsemaksavanViitetieto", (c, se) =>
            {
                if (!decimal.TryParse(Q(c, "palkkatieto").Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var palkka)
                    || !DateTime.TryParse(Q(c, "alkupvm"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var alku)
                    || !DateTime.TryParse(Q(c, "loppupvm"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var loppu) || loppu < alku)
                {
                    return Virhe(400, S.InvalidQuery);
                }
                var h = Hinnasto(alku.Year);
                if (h == null)
                {
                    return Virhe(404, S.InvalidQuery);
                }
                var kk = (loppu.Year - alku.Year) * 12 + loppu.Month - alku.Month + 1;
                // The lower bound is monthly, the upper one yearly (the calculator's texts say so).
                var kuukausi = Math.Max(palkka * (h.ProsenttiPalkasta ?? 0) / 100, h.SummaVahintaan ?? 0);
                var summa = Math.Min(Math.Round(kuukausi * kk, 2), h.SummaEnintaan ?? decimal.MaxValue);
                var viite = Viite(se.TahoId);
                var iban = h.Maksuyhteystiedot?.FirstOrDefault()?.Iban ?? "";
                return Env(new ItsemaksavanViitetieto
                {
                    Jasenmaksu = summa.ToString("0.00", CultureInfo.InvariantCulture),
                    Maksuviite = viite,
                    Tilinumero = iban,
                    Virtuaaliviivakoodi = Viivakoodi(iban, summa, viite, DateTime.Today.AddDays(14)),
                    // Online payment is open to the union's members: the fields of the payment form.
                    MaksuParams = Maksuparametrit(se, summa, viite, "")
                });
            });

            // Payment form fields for a provider, computed from the reference data sent.
            Post<ItsemaksavanViitetieto>(app, "/api/ItsemaksavanViitetieto/{maksutapa}", (c, se, vt) =>
            {
                var tapa = Convert.ToString(c.Request.RouteValues["maksutapa"], CultureInfo.InvariantCulture);
                if (vt == null || !tapa.StartsWith("PaymentContent", StringComparison.OrdinalIgnoreCase)
                    || !decimal.TryParse(vt.Jasenmaksu, NumberStyles.Number, CultureInfo.InvariantCulture, out var summa))
                {
                    return Virhe(400, S.InvalidQuery);
                }
                return Env(Maksuparametrit(se, summa, vt.Maksuviite ?? Viite(se.TahoId), tapa.Substring("PaymentContent".Length)));
            });

            // Exemption reasons (GET) and a member's exemption request (POST): the request also shows
            // among the fees as an exemption awaiting approval.
            Get(app, "/api/JasenmaksuPalautus", (c, se) => Env(s.VapautuksenSyyt));
            Post<Jasenmaksuvapautus>(app, "/api/JasenmaksuPalautus", (c, se, v) =>
            {
                var syy = s.VapautuksenSyyt.FirstOrDefault(x => x.Id == v?.SyyId);
                if (syy == null || v.Loppupvm < v.Alkupvm)
                {
                    return Virhe(400, S.InvalidQuery);
                }
                var jasen = s.Taho(se.TahoId);
                v.Id = Store.Seuraava(s.Vapautukset, x => x.Id ?? 0);
                v.TahoId = se.TahoId;
                v.Luotu = DateTime.Now;
                v.Luoja = jasen.KokoNimi;
                s.Vapautukset.Add(v);
                var jasenyys = s.VoimassaOlevat(se.TahoId).OrderBy(x => s.Taho(x.JasenyhdistysId).YlaorganisaatioId.HasValue).FirstOrDefault();
                if (jasenyys != null)
                {
                    s.Jasenmaksut.Add(new JasenmaksuS
                    {
                        Id = Store.Seuraava(s.Jasenmaksut, x => x.Id),
                        JasenyysId = jasenyys.Id,
                        Alkupvm = v.Alkupvm,
                        Loppupvm = v.Loppupvm,
                        Verovuosi = v.Alkupvm.Year.ToString(CultureInfo.InvariantCulture),
                        Tyyppi = JasenmaksuTyyppi.Maksuvapautus,
                        Tila = JasenmaksuTila.Hyvaksymatta,
                        Tilittaja = jasen.KokoNimi,
                        Maksuvapautuksensyy = syy.Syy
                    });
                }
                return Env(v);
            });
        }

        /// <summary>The fields of a payment form (the provider's merchant, the sum and the reference).</summary>
        private Dictionary<string, string> Maksuparametrit(Sessio se, decimal summa, string viite, string tapa) => new Dictionary<string, string>
        {
            ["MERCHANT_ID"] = "13466",
            ["AMOUNT"] = summa.ToString("0.00", CultureInfo.InvariantCulture),
            ["ORDER_NUMBER"] = viite,
            ["REFERENCE_NUMBER"] = viite,
            ["ORDER_DESCRIPTION"] = "Jäsenmaksu " + s.Taho(se.TahoId).Jasentunnus,
            ["CURRENCY"] = "EUR",
            ["MODE"] = tapa
        };

        /// <summary>The price list of the year, or the latest one before it.</summary>
        private JasenmaksuHinnasto Hinnasto(int vuosi)
        {
            var h = s.Hinnastot.Where(x => x.Vuosi <= vuosi).OrderByDescending(x => x.Vuosi).FirstOrDefault();
            if (h == null)
            {
                return null;
            }
            var k = Store.Kopio<JasenmaksuHinnasto>(h);
            k.Vuosi = vuosi;
            return k;
        }

        /// <summary>Finnish reference number of a member: base 1000 + TahoId with the 7-3-1 check digit.</summary>
        internal static string Viite(int tahoId)
        {
            var pohja = (1000 + tahoId).ToString(CultureInfo.InvariantCulture);
            int[] painot = { 7, 3, 1 };
            var summa = pohja.Reverse().Select((ch, i) => (ch - '0') * painot[i % 3]).Sum();
            return pohja + ((10 - summa % 10) % 10);
        }

        /// <summary>Finnish virtual bar code, version 4.</summary>
        private static string Viivakoodi(string iban, decimal summa, string viite, DateTime erapaiva)
        {
            var tili = Numero(iban);
            if (tili.Length != 16 || summa >= 1000000)
            {
                return null;
            }
            var sentit = (long)Math.Round(summa * 100);
            return "4" + tili + (sentit / 100).ToString("D6") + (sentit % 100).ToString("D2") + "000" + viite.PadLeft(20, '0') + erapaiva.ToString("yyMMdd");
        }

        #endregion

        #region Content: resources, notices, links, materials, pages, ads, lists

        private void MapSisallot(WebApplication app)
        {
            Get(app, "/api/AppResource", (c, se) => Env(s.AppResources));
            Get(app, "/api/Huomio", (c, se) =>
                Env(s.Huomiot.Where(x => x.Aktiivinen && (x.Alkupvm ?? DateTime.MinValue) <= DateTime.Now && (x.Loppupvm ?? DateTime.MaxValue) >= DateTime.Now).ToList()));
            Get(app, "/api/Linkki", (c, se) => Env(s.Linkit.OrderBy(x => x.Jarjestys).ToList()));
            Get(app, "/api/materiaalilaji", (c, se) => Env(s.Materiaalilajit.OrderBy(x => x.Jarjestys).ToList()));

            // The file of a material (TiedostoWebRepository sends the token as a bearer header).
            app.MapGet("/api/materiaali/{id:int}/tiedosto", (HttpContext c, int id) => Suojattu(c, se =>
            {
                var m = s.Materiaalilajit.SelectMany(x => x.Alilajit ?? new List<Materiaalialilaji>()).SelectMany(x => x.Materiaalit ?? new List<Materiaali>())
                    .FirstOrDefault(x => x.Id == id);
                if (m == null)
                {
                    return Virhe(404, S.InvalidQuery);
                }
                var tiedosto = m.MimeType == "application/pdf" ? Tiedostot.Pdf(m.Nimi, new[] { m.Nimi, "Koko: " + m.Koko })
                    : m.MimeType == "image/png" ? Tiedostot.Png : Encoding.UTF8.GetBytes(m.Nimi);
                return Results.File(tiedosto, m.MimeType ?? "application/octet-stream");
            }));

            // Member-card content pages: a category's top items need a token; sub-items do not.
            app.MapGet("/api/MobiilijasenkorttiSisalto", (HttpContext c) =>
            {
                var parent = QInt(c, "parentId");
                Func<Sessio, IResult> hae = se =>
                {
                    var kategoria = QInt(c, "kategoriaId");
                    return Env(s.Sisallot.Where(x => parent.HasValue ? x.ParentId == parent : x.KategoriaId == kategoria && x.ParentId == null)
                        .OrderBy(x => x.Jarjestysnumero).Select(x =>
                        {
                            var k = Store.Kopio<MobiilijasenkorttiSisalto>(x);
                            k.Kategoria = s.Sisaltokategoriat.FirstOrDefault(y => y.Id == x.KategoriaId);
                            return k;
                        }).ToList());
                };
                if (parent.HasValue)
                {
                    lock (s)
                    {
                        return hae(null);
                    }
                }
                return Suojattu(c, hae);
            });

            Get(app, "/api/Mainos", (c, se) =>
            {
                var m = s.Mainokset.Where(x => x.AlkuPvm <= DateTime.Now && x.LoppuPvm >= DateTime.Now).OrderByDescending(x => x.AlkuPvm).FirstOrDefault();
                return m == null ? Virhe(404, S.InvalidQuery) : Env(m);
            });
            Get(app, "/api/Maa", (c, se) =>
            {
                if (!c.Request.Query.ContainsKey("maaId"))
                {
                    return Env(s.Maat);
                }
                var maa = s.Maat.FirstOrDefault(x => x.Id == QInt(c, "maaId"));
                return maa == null ? Virhe(404, S.InvalidQuery) : Env(maa);
            });
            Get(app, "/api/ammattiliitto", (c, se) => Env(s.Ammattiliitot));
            Get(app, "/api/ammattinimike", (c, se) => Env(s.Ammattinimikkeet));

            app.MapGet("/api/VersionStatus", (HttpContext c) =>
            {
                lock (s)
                {
                    return Results.Content(Tiedostot.Versiotila(s.Versiot, Q(c, "platform"), Q(c, "version")), "application/xml", Encoding.UTF8);
                }
            });
        }

        #endregion

        #region Garvivel: details check, users, registration roles

        /// <summary>
        /// Login/?jasennumero=&amp;syntymaaika=&amp;sukunimi=: the state of the card user with these details.
        /// A registered user is sent a one-time code (MobiilikorttiKayttajaUnconfirmed, Result = user id),
        /// which then goes as the password of Login with the member number as the username.
        /// </summary>
        private IResult GarvivelTila(string jasennumero, string syntymaaika, string sukunimi)
        {
            var j = s.Jasen(jasennumero);
            if (j == null || !DateTime.TryParse(syntymaaika, CultureInfo.InvariantCulture, DateTimeStyles.None, out var syntyi))
            {
                return Env(null, S.MobiilikorttiKayttajaNotFound);
            }
            var k = Kayttaja(jasennumero, syntyi, sukunimi);
            if (k == null)
            {
                var omat = Sama(j.Sukunimi, sukunimi) && j.Syntymaaika == syntyi.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                return Env(null, omat ? S.MobiilikorttiKayttajaEiVielaRekisteroitynyt : S.MobiilikorttiKayttajaNotFound);
            }
            if (k.TunnusPeruttuPvm.HasValue)
            {
                return Env(k.Id, S.MobiilikorttiKayttajaDeleted);
            }
            if ((k.Passivointipvm ?? DateTime.MaxValue) <= DateTime.Now || !s.JasenyysVoimassa(j.TahoId))
            {
                return Env(k.Id, S.MobiilikorttiValidityExpired);
            }
            if (!PuhelinKelpaa(k.Puhelinnumero))
            {
                return Env(k.Id, S.MobiilikorttiInvalidPhoneNumberOrEmail);
            }
            s.LahetaKoodi(k);
            return Env(k.Id, S.MobiilikorttiKayttajaUnconfirmed);
        }

        private Kayttaja Kayttaja(string jasennumero, DateTime syntyi, string sukunimi) =>
            s.Kayttajat.FirstOrDefault(x => Sama(x.Jasennumero, jasennumero) && Sama(x.Sukunimi, sukunimi) && x.Syntymaaika.Date == syntyi.Date);

        private void MapGarvivel(WebApplication app)
        {
            // Roles a registering user can pick (no token), or the roles in the member's associations.
            app.MapGet("/api/Rooli", () =>
            {
                lock (s)
                {
                    return Env(s.Kayttajaroolit);
                }
            });

            app.MapGet("/api/User", (HttpContext c) =>
            {
                if (c.Request.Query.ContainsKey("jasennumero"))
                {
                    lock (s)
                    {
                        if (!DateTime.TryParse(Q(c, "syntymaaika"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var syntyi))
                        {
                            return Virhe(400, S.InvalidQuery);
                        }
                        var k = Kayttaja(Q(c, "jasennumero"), syntyi, Q(c, "sukunimi"));
                        return k == null ? Virhe(404, S.MobiilikorttiKayttajaEiVielaRekisteroitynyt) : Env(k);
                    }
                }
                return Suojattu(c, se =>
                {
                    if (c.Request.Query.ContainsKey("organisaatioId"))
                    {
                        var org = QInt(c, "organisaatioId");
                        if (org != se.TahoId || !s.Taho(se.TahoId).Muokkausoikeus)
                        {
                            return Virhe(403, S.InvalidCredentials);
                        }
                        var vainLisakortit = QBool(c, "vainLisakorttilaiset", false);
                        return Env(s.Kayttajat.Where(x => x.OrganisaatioId == org && (!vainLisakortit || x.TahoId != org)).ToList());
                    }
                    var oma = s.Kayttajat.FirstOrDefault(x => x.Id == se.KayttajaId);
                    return oma == null ? Virhe(404, S.MobiilikorttiKayttajaNotFound) : Env(oma);
                });
            });

            // Registration (no token): the member's own details must match; a registered user with the
            // same details updates the phone and e-mail. A one-time code is sent either way.
            app.MapPost("/api/User", async (HttpContext c) =>
            {
                Kayttaja uusi;
                try
                {
                    uusi = JsonConvert.DeserializeObject<Kayttaja>(await Raaka(c));
                }
                catch (JsonException)
                {
                    return Virhe(400, S.InvalidQuery);
                }
                lock (s)
                {
                    var j = s.Jasen(uusi?.Jasennumero);
                    if (j == null)
                    {
                        return Virhe(404, S.MobiilikorttiKayttajaNotFound);
                    }
                    var k = Kayttaja(uusi.Jasennumero, uusi.Syntymaaika, uusi.Sukunimi);
                    if (k == null && !(Sama(j.Sukunimi, uusi.Sukunimi) && j.Syntymaaika == uusi.Syntymaaika.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)))
                    {
                        return Virhe(404, S.MobiilikorttiKayttajaNotFound);
                    }
                    if (!PuhelinKelpaa(uusi.Puhelinnumero) || (!string.IsNullOrEmpty(uusi.Email) && !Regex.IsMatch(uusi.Email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")))
                    {
                        return Virhe(400, S.MobiilikorttiInvalidPhoneNumberOrEmail);
                    }
                    if (!s.JasenyysVoimassa(j.TahoId))
                    {
                        return Virhe(403, S.MobiilikorttiValidityExpired);
                    }
                    if (uusi.RooliId != 0 && !s.Kayttajaroolit.Any(x => x.Id == uusi.RooliId))
                    {
                        return Virhe(400, S.InvalidQuery);
                    }
                    if (k == null)
                    {
                        k = new Kayttaja
                        {
                            Id = Store.Seuraava(s.Kayttajat, x => x.Id),
                            OrganisaatioId = j.TahoId,
                            TahoId = j.TahoId,
                            Jasennumero = j.Jasentunnus,
                            Sukunimi = j.Sukunimi,
                            Syntymaaika = uusi.Syntymaaika.Date,
                            Luotu = DateTime.Now,
                            Luoja = "mobiili"
                        };
                        s.Kayttajat.Add(k);
                    }
                    else
                    {
                        k.Paivitetty = DateTime.Now;
                        k.Paivittaja = "mobiili";
                    }
                    k.Etunimi = string.IsNullOrWhiteSpace(uusi.Etunimi) ? j.Etunimi : uusi.Etunimi;
                    k.Puhelinnumero = uusi.Puhelinnumero;
                    k.Email = uusi.Email;
                    k.RooliId = uusi.RooliId;
                    s.LahetaKoodi(k);
                    return Env(k);
                }
            });
        }

        #endregion
    }
}

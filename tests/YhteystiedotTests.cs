/*
 * Drives the contact, message, feedback, link, subscription, material and content pages of the
 * Evdanor and Garvivel apps. A test opens a page by a menu tap or through a PageManager. It then
 * checks one or more of these: the screen text, the phone's contacts and event log, the addresses
 * the launcher got, the local repositories, or the server store read through Palvelimella. Tests
 * that change the server store or take the phone offline put the state back in finally blocks, so
 * later tests start from the seed data. Two tests build the AdvancedPicker and StackLayoutList
 * controls inside phone.Invoke, with no page around them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using AndroidPhone;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.DAL.Repositories;
using KiltaMobiili.ViewModels;
using KiltaMobiili.Views;
using Server;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    /// <summary>
    /// Contacts, messages, feedback, links, orders, materials and content pages, driven
    /// through the apps' pages against the server stand-in. Pages that no menu of the brands shows
    /// are pushed through the app's PageManager.
    /// </summary>
    public class YhteystiedotTests
    {
        /// <summary>What the launcher opened after the first <paramref name="ohita"/> (tel:, mailto:, geo:, web addresses).</summary>
        static string Avattu(int ohita) => Odota(() =>
        {
            // Yields null until an address past the first ohita exists. Odota waits on that
            // lambda.
            lock (Xamarin.Essentials.Launcher.Opened)
                return Xamarin.Essentials.Launcher.Opened.Skip(ohita).FirstOrDefault();
        });

        /// <summary>
        /// Counts the launcher openings so far. A test reads this before a tap and passes it to
        /// Avattu.
        /// </summary>
        static int Avattuja()
        {
            lock (Xamarin.Essentials.Launcher.Opened)
                return Xamarin.Essentials.Launcher.Opened.Count;
        }

        /// <summary>
        /// Logs in as the Evdanor member and opens the contacts page from the front page menu.
        /// </summary>
        static async Task<Phone> EvdanorYhteystiedot()
        {
            var phone = await Harness.LoginEvdanor();
            phone.Tap("Yhteystiedot");
            phone.WaitForPage("YhteystiedotEvdanor");
            return phone;
        }

        [Fact]
        public async Task Evdanor_YhteystiedotValikostaLuottamusmiehetOsastotJaYhteystiedot()
        {
            var phone = await EvdanorYhteystiedot();

            var ruutu = phone.WaitFor("Työsuojeluvaltuutettu");
            // The stewards tab is selected first. The bracketed name marks the selected tab.
            Assert.Contains("tabs: [Luottamusmiehet] | Ammattiosastoni | Yhteystiedot", ruutu);
            Assert.Contains("Pääluottamusmies", ruutu);
            Assert.Contains("Liisa Laine", ruutu);
            // Another union's steward is not the member's.
            Assert.DoesNotContain("Matti Mekaanikko", ruutu);

            phone.Tap("Ammattiosastoni");
            ruutu = phone.WaitFor("Jäsenliiton Helsingin osasto");
            // The branch tab shows the branch's own contact details, not the union's street
            // address.
            Assert.Contains("helsinki@member-union.example", ruutu);
            Assert.DoesNotContain("Liitontie 1", ruutu);

            phone.Tap("Yhteystiedot");
            ruutu = phone.WaitFor("Liitontie 1, 00100 Helsinki");
            Assert.Contains("Jäsenliitto ry", ruutu);
            Assert.Contains("https://www.member-union.example/", ruutu);
        }

        [Fact]
        public async Task Evdanor_TallennaYhteystietoKysyyLuvanJaKirjoittaaPuhelimeen()
        {
            var phone = await EvdanorYhteystiedot();
            phone.WaitFor("Liisa Laine");
            // Contacts already on the phone are counted, so that Skip finds only the one this tap
            // writes.
            int ennen = phone.Contacts.Count;

            phone.Tap("Tallenna");

            // Waits for the first contact added after the tap.
            var yhteystieto = Odota(() => phone.Contacts.Skip(ennen).FirstOrDefault());
            // The first steward listed is the branch's.
            Assert.Equal("Maija Meikäläinen", yhteystieto["FamilyName"]);
            Assert.Equal("+358 40 100 1010", yhteystieto["Phone"]);
            Assert.Equal("maija.meikalainen@mail.example", yhteystieto["Email"]);
            // Writing a contact requires the WRITE_CONTACTS permission, and the phone's event log
            // records that request.
            Assert.Contains(phone.Events, e => e.Contains("WRITE_CONTACTS"));
        }

        [Fact]
        public async Task Evdanor_PuhelinSahkopostiJaKarttaAvautuvat()
        {
            var phone = await EvdanorYhteystiedot();
            phone.WaitFor("Liisa Laine");

            int ennen = Avattuja();
            phone.Tap("+358 40 100 1030");
            // The spaces are removed for the dial address: "+358 40 100 1030" becomes
            // "tel:+358401001030".
            Assert.Equal("tel:+358401001030", Avattu(ennen));
            phone.Tap("liisa.laine@mail.example");
            Assert.Equal("mailto:liisa.laine@mail.example", Avattu(ennen + 1));

            phone.Tap("Yhteystiedot");
            phone.WaitFor("Liitontie 1");
            phone.Tap("Liitontie 1, 00100 Helsinki");
            // Each tap adds one launcher entry, so the map link is the third after ennen.
            Assert.Equal("geo:0,0?q=" + Uri.EscapeDataString("Liitontie 1, 00100 Helsinki"), Avattu(ennen + 2));
        }

        [Fact]
        public async Task Evdanor_LuottamusmiehetKaikistaRyhmistaIlmanYhteytta()
        {
            var phone = await EvdanorYhteystiedot();
            // The first, online visit loads the stewards of both groups before the phone goes
            // offline.
            Assert.Contains("Pääluottamusmies", phone.WaitFor("Työsuojeluvaltuutettu"));
            phone.Back();
            phone.WaitForPage("EtusivuEvdanor");

            // Without a connection the stewards of both groups (branch and union) come from the phone.
            phone.Online = false;
            try
            {
                phone.Tap("Yhteystiedot");
                phone.WaitForPage("YhteystiedotEvdanor");
                // Offline, both the chief steward and the safety delegate still show.
                Assert.Contains("Pääluottamusmies", phone.WaitFor("Työsuojeluvaltuutettu"));
            }
            finally
            {
                phone.Online = true;
            }
        }

        [Fact]
        public async Task Evdanor_SahkopostiNimenKanssaAvautuuOsoitteeseen()
        {
            // Takes steward row 1 from the server store and keeps a reference, so that the finally
            // block can change it back.
            var toimi = Palvelimella(s => s.Luottamustoimet.First(x => x.Id == 1));
            // Puts the name in front of the address in the email field.
            Palvelimella(s => toimi.HenkilonEmail = "Liisa Laine liisa.laine@mail.example");
            try
            {
                var phone = await EvdanorYhteystiedot();
                phone.WaitFor("Liisa Laine liisa.laine@mail.example");

                int ennen = Avattuja();
                phone.Tap("Liisa Laine liisa.laine@mail.example");
                Assert.Equal("mailto:liisa.laine@mail.example", Avattu(ennen));
            }
            finally
            {
                // Restores the seed email, so that other tests find the plain address.
                Palvelimella(s => toimi.HenkilonEmail = "liisa.laine@mail.example");
            }
        }

        [Fact]
        public async Task Garvivel_YhteystiedotValikosta()
        {
            var phone = await Harness.LoginGarvivel();
            // Garvivel's menu is in upper case and leads to a page named Yhteystiedot, not
            // YhteystiedotEvdanor.
            phone.Tap("YHTEYSTIEDOT");
            phone.WaitForPage("Yhteystiedot");

            var ruutu = phone.WaitFor("Garvivel Etelä");
            Assert.Contains("Garvivel ry", ruutu);
            Assert.Contains("Satamatie 11", ruutu);
            // Garvivel Pohjoinen is another branch and must not appear for this member.
            Assert.DoesNotContain("Garvivel Pohjoinen", ruutu);
            // Garvivel's settings show neither the association people nor the stewards.
            Assert.Single(phone.Invoke(() => phone.Pages().OfType<Yhteystiedot>().Single().Children.ToList()));
        }

        [Fact]
        public async Task Viestit_ValikostaTallentuvatPuhelimeenJaLinkkiAvautuu()
        {
            var phone = await Harness.LoginEvdanor();
            phone.Tap("Viestit");
            phone.WaitForPage("Viestit");
            var ruutu = phone.WaitFor("Jäsenmaksulaskusi eräpäivä lähestyy.");
            Assert.Contains("Jäsenkorttisi on nyt puhelimessa.", ruutu);
            Assert.DoesNotContain("Näyttely", ruutu);
            // Newest first.
            Assert.True(ruutu.IndexOf("Jäsenmaksu") < ruutu.IndexOf("Tervetuloa"), ruutu);
            phone.Back();

            // A new message for member 101, created now and carrying a link, is added to the
            // server.
            var uusi = new ViestiS { Id = 100, TahoId = 101, Otsikko = "Kysely", Viesti = "Vastaa jäsenkyselyyn.", Lahettaja = "Jäsenliitto ry",
                Ohjaus = KiltaMobiili.BLL.MobiiliviestienOhjaus.New, Luotu = DateTime.Now, Url = "https://www.member-union.example/kysely" };
            Palvelimella(s => s.Mobiiliviestit.Add(uusi));
            try
            {
                phone.Tap("Viestit");
                ruutu = phone.WaitFor("Vastaa jäsenkyselyyn.");
                Assert.Contains("Jäsenmaksulaskusi eräpäivä lähestyy.", ruutu);
                // The phone's local repository holds three messages: the two shown before and the
                // new one.
                Assert.Equal(3, phone.Invoke(() => new MobiiliviestiRepository().GetAll().Count()));

                int ennen = Avattuja();
                // "Avaa viesti" opens the message's Url through the launcher.
                phone.Tap("Avaa viesti");
                Assert.Equal("https://www.member-union.example/kysely", Avattu(ennen));
                phone.Back();

                // Without a connection the messages come from the phone.
                phone.Online = false;
                // The new message shows even offline, because it was saved on the phone during the
                // online visit.
                phone.Tap("Viestit");
                ruutu = phone.WaitFor("Vastaa jäsenkyselyyn.");
                Assert.Contains("Jäsenkorttisi on nyt puhelimessa.", ruutu);
            }
            finally
            {
                phone.Online = true;
                // Restores online use and removes the added message, so that other tests see two
                // messages.
                Palvelimella(s => s.Mobiiliviestit.Remove(uusi));
            }
        }

        [Fact]
        public async Task GoToMessages_AvaaViestitKerran()
        {
            var phone = await Harness.LoginEvdanor();

            // Calls GoToMessages twice. The second call, with Viestit already open, must not push
            // another copy.
            phone.Invoke(() => AsetuksetBase.HaeAsetukset().PageManager.GoToMessages());
            phone.WaitForPage("Viestit");
            phone.WaitFor("Jäsenmaksulaskusi eräpäivä lähestyy.");
            phone.Invoke(() => AsetuksetBase.HaeAsetukset().PageManager.GoToMessages());

            // Exactly one Viestit page is on the navigation stack, so a single Back reaches the
            // front page.
            Assert.Single(phone.Invoke(() => phone.App.MainPage.Navigation.NavigationStack.OfType<Viestit>().ToList()));
            phone.Back();
            phone.WaitForPage("EtusivuEvdanor");
        }

        /// <summary>Opens the feedback form and waits until all its recipients have loaded (a tap while it loads is ignored).</summary>
        static string AvaaPalautelomake(Phone phone)
        {
            // The form gets a new view model on each open.
            Avaa(phone, pm => pm.GetFeedbackPage(new PalautelomakeViewModel()));
            phone.WaitForPage("Palautelomake");
            // Waits until the screen shows the branch and no longer shows "(working...)", then
            // returns that screen.
            return Odota(() => phone.Screen() is var r && r.Contains("Jäsenliiton Helsingin osasto") && !r.Contains("(working...)") ? r : null);
        }

        [Fact]
        public async Task Palautelomake_LahettaaPalautteenValitulleSaajalle()
        {
            var phone = await Harness.LoginEvdanor();
            var ruutu = AvaaPalautelomake(phone);
            // The union is both a membership and a contact, and is listed once.
            Assert.Contains("(Jäsenliiton Helsingin osasto | Jäsenliitto ry)", ruutu);

            // Chooses the branch as recipient in the pckSaaja picker.
            phone.Pick("pckSaaja", "Jäsenliiton Helsingin osasto");
            phone.Type("txtPalaute", "Kiitos hyvästä palvelusta.");
            phone.Tap("Lähetä tiedot");
            phone.WaitFor("Kiitos palautteestasi!");
            // Closing the thank-you alert leaves the form and returns to the front page.
            phone.Answer("Sulje");
            phone.WaitForPage("EtusivuEvdanor");

            // The newest feedback in the server store is the one just sent.
            var palaute = Palvelimella(s => s.Palautteet.Last());
            try
            {
                Assert.Equal("Kiitos hyvästä palvelusta.", palaute.Palaute);
                // 2 is the id of the recipient chosen on the form.
                Assert.Equal(2, palaute.SaajaId);
                Assert.Equal(101, palaute.KayttajaId);
                // The sender's email was never typed on the form, so the app fills it in for
                // member 101.
                Assert.Equal("maija.meikalainen@mail.example", palaute.LahettajaEmail);
            }
            finally
            {
                // Removes the sent feedback, so that other tests see the seed list.
                Palvelimella(s => s.Palautteet.Remove(palaute));
            }
        }

        [Fact]
        public async Task Palautelomake_JasenyydetHaetaanUudelleenKunYhteysPalaa()
        {
            var phone = await Harness.LoginEvdanor();
            // Offline, the form's fetch of memberships fails.
            phone.Online = false;
            try
            {
                Avaa(phone, pm => pm.GetFeedbackPage(new PalautelomakeViewModel()));
                phone.WaitForPage("Palautelomake");
                // Waits until loading has ended before leaving the page.
                Odota(() => !phone.Screen().Contains("(working...)"));
                phone.Back();
                phone.WaitForPage("EtusivuEvdanor");
            }
            finally
            {
                phone.Online = true;
            }

            // The failed fetch was not kept: the memberships come from the server now.
            Assert.Contains("(Jäsenliiton Helsingin osasto | Jäsenliitto ry)", AvaaPalautelomake(phone));
        }

        /// <summary>A view model that the picker's selection is bound to.</summary>
        class Valinta
        {
            /// <summary>
            /// Target of the picker's SelectedItem binding. It holds whatever the picker reports.
            /// </summary>
            public object Valittu { get; set; }
        }

        [Fact]
        public async Task AdvancedPicker_ValintaSailyyKunListaMuuttuu()
        {
            // The controls are built directly on the phone, so no login is needed.
            var phone = await Harness.StartEvdanor();
            var (valittu, indeksi) = phone.Invoke(() =>
            {
                var saajat = new ObservableCollection<string> { "Jäsenliitto ry", "Jäsenliiton Helsingin osasto" };
                var malli = new Valinta();
                var pck = new KiltaMobiili.CustomControls.AdvancedPicker { ItemsSource = saajat, BindingContext = malli };
                pck.SetBinding(KiltaMobiili.CustomControls.AdvancedPicker.SelectedItemProperty, new Xamarin.Forms.Binding(nameof(Valinta.Valittu)));
                // Index 1 selects "Jäsenliiton Helsingin osasto", and the binding copies it into
                // Valittu.
                pck.SelectedIndex = 1;
                // Inserting at index 0 moves the branch to index 2. The picker must follow the
                // same item, and Valittu must not change.
                saajat.Insert(0, "Jäsenliiton Tampereen osasto");
                return (malli.Valittu, pck.SelectedIndex);
            });

            Assert.Equal("Jäsenliiton Helsingin osasto", valittu);
            Assert.Equal(2, indeksi);
        }

        [Fact]
        public async Task StackLayoutList_RivitKunMalliAsetetaanListanJalkeen()
        {
            var phone = await Harness.StartEvdanor();
            var rivit = phone.Invoke(() =>
            {
                // ItemsSource is set before ItemTemplate.
                var lista = new KiltaMobiili.CustomControls.StackLayoutList { ItemsSource = new ObservableCollection<string> { "Liiton kotisivut", "Garvivel ry" } };
                lista.ItemTemplate = new Xamarin.Forms.DataTemplate(() => new Xamarin.Forms.Label());
                // Once the template is set, the list must hold one child per item, here 2.
                return lista.Children.Count;
            });

            Assert.Equal(2, rivit);
        }

        [Fact]
        public async Task Palautelomake_TyhjaPalauteTorjutaan()
        {
            var phone = await Harness.LoginEvdanor();
            AvaaPalautelomake(phone);
            // Feedback on the server is counted, so that the rejected send can be shown to add
            // nothing.
            int ennen = Palvelimella(s => s.Palautteet.Count);

            phone.Pick("pckSaaja", "Jäsenliitto ry");
            // Feedback made only of spaces counts as empty.
            phone.Type("txtPalaute", "   ");
            phone.Tap("Lähetä tiedot");
            phone.WaitFor("Kirjoita palautteesi tekstikenttään.");
            phone.Answer("Sulje");

            // The count is unchanged and the form stays open after the alert.
            Assert.Equal(ennen, Palvelimella(s => s.Palautteet.Count));
            phone.WaitForPage("Palautelomake");
        }

        [Fact]
        public async Task LinkitLista_LinkitPalvelimeltaJaLinkkiAvautuu()
        {
            var phone = await Harness.LoginEvdanor();
            Avaa(phone, pm => pm.GetLinkitPage());
            phone.WaitForPage("LinkitLista");
            var ruutu = phone.WaitFor("Liiton kotisivut");
            Assert.Contains("Ajankohtaista liitosta", ruutu);
            // Links keep the server's order: the union's home page comes before Garvivel ry.
            Assert.True(ruutu.IndexOf("Liiton kotisivut") < ruutu.IndexOf("Garvivel ry"), ruutu);

            int ennen = Avattuja();
            phone.Tap("Garvivel ry");
            // A tapped link opens its web address through the launcher.
            Assert.Equal("http://www.association.example/", Avattu(ennen));
        }

        [Fact]
        public async Task TilaaKyselyTaiViesti_TilausKoodillaVirheetJaPoisto()
        {
            var phone = await Harness.LoginEvdanor();
            // A copy of all subscriptions is taken, so that the finally block can restore them
            // after this test changes them.
            var alkuperaiset = Palvelimella(s => s.Tilaukset.ToList());
            try
            {
                Avaa(phone, pm => pm.GetOrderSurveyPage());
                phone.WaitForPage("TilaaKyselyTaiViesti");
                phone.WaitFor("Uutiskirje");

                // The code is typed in lower case. Subscription 2 for member 101 then appears on
                // the server and on the page.
                phone.Type("txtKoodi", "tapahtumat");
                phone.Tap("Tilaa");
                phone.WaitFor("Tapahtumamuistutukset");
                Assert.True(Palvelimella(s => s.Tilaukset.Any(x => x.TahoId == 101 && x.Id == 2)));

                // Each failing code shows its own alert, closed with Sulje: an expired code, a
                // code already subscribed, and an unknown code.
                foreach (var (koodi, viesti) in new[] { ("VAALIT2019", "Tilaus on vanhentunut."), ("UUTISKIRJE", "Tilaus on jo tehty."), ("EIOLE", "Tilauskoodia ei löydy.") })
                {
                    phone.Type("txtKoodi", koodi);
                    phone.Tap("Tilaa");
                    phone.WaitFor(viesti);
                    phone.Answer("Sulje");
                }

                // The row goes when the server has confirmed the removal.
                phone.Tap("Poista");
                // Waits until the Uutiskirje row has left the screen.
                var ruutu = Odota(() => phone.Screen() is var r && !r.Contains("Uutiskirje") ? r : null);
                Assert.Contains("Tapahtumamuistutukset", ruutu);
                // Only subscription 2 remains for member 101, so the removed row was Uutiskirje's.
                Assert.Equal(new[] { 2 }, Palvelimella(s => s.Tilaukset.Where(x => x.TahoId == 101).Select(x => x.Id).ToArray()));
            }
            finally
            {
                Palvelimella(s => { s.Tilaukset.Clear(); s.Tilaukset.AddRange(alkuperaiset); });
            }
        }

        [Fact]
        public async Task TilaaKyselyTaiViesti_TilausNakyyVaikkaListanHakuEpaonnistui()
        {
            var phone = await Harness.LoginEvdanor();
            var alkuperaiset = Palvelimella(s => s.Tilaukset.ToList());
            try
            {
                // A subscription to a code the server no longer has makes the list request fail.
                Palvelimella(s => s.Tilaukset.Add(new Pari { TahoId = 101, Id = 99 }));
                Avaa(phone, pm => pm.GetOrderSurveyPage());
                phone.WaitForPage("TilaaKyselyTaiViesti");
                // The page shows the no-subscriptions label instead of a list.
                phone.WaitFor(phone.Invoke(() => KiltaMobiili.Language.LanguageManager.Labels.TilauksiaEiSaatavilla));

                // With the bad row gone, subscribing works on the same page and records no error.
                Palvelimella(s => s.Tilaukset.RemoveAll(x => x.Id == 99));
                phone.Type("txtKoodi", "tapahtumat");
                phone.Tap("Tilaa");
                phone.WaitFor("Tapahtumamuistutukset");
                Assert.Empty(phone.Errors);
            }
            finally
            {
                Palvelimella(s => { s.Tilaukset.Clear(); s.Tilaukset.AddRange(alkuperaiset); });
            }
        }

        [Fact]
        public async Task Materiaalit_LajiAlilajiJaMateriaalinLataus()
        {
            var phone = await Harness.LoginEvdanor();
            Avaa(phone, pm => pm.GetMaterialPage());
            phone.WaitForPage("Materiaalit");
            // Materials open by kind, then sub-kind, then the materials themselves. Each level has
            // its own title line.
            phone.WaitFor("Ohjeet");

            phone.Tap("Ohjeet");
            Assert.Contains("=== < Ohjeet ===", phone.WaitFor("Jäsenohjeet"));
            phone.Tap("Jäsenohjeet");
            var ruutu = phone.WaitFor("Jäsenopas");
            Assert.Contains("Liiton logo", ruutu);

            // Earlier phone events are counted, so that the search covers only what the tap adds.
            int tapahtumia = phone.Events.Count;
            phone.Tap("Jäsenopas");
            var avattu = Odota(() => phone.Events.Skip(tapahtumia).FirstOrDefault(e => e.Contains("Jäsenopas.pdf")));
            // Opening the material hands the PDF to the phone, with the file name and the
            // application/pdf type in the event.
            Assert.Contains("application/pdf", avattu);
        }

        [Fact]
        public async Task MobiilijasenkorttiSisaltosivu_SisallotJaAlasivu()
        {
            var phone = await Harness.LoginEvdanor();
            // Pushes the content page directly, with a view model built from 1 and 0 and the title
            // Jäsenpalvelut.
            phone.Invoke(() => { phone.App.MainPage.Navigation.PushAsync(new MobiilijasenkorttiSisaltosivu(new MobiilijasenkorttiSisaltosivuViewModel(1, 0) { Otsikko = "Jäsenpalvelut" })); });
            var sivu = (MobiilijasenkorttiSisaltosivu)phone.WaitForPage("MobiilijasenkorttiSisaltosivu");
            var ruutu = phone.WaitFor("Usein kysyttyä");
            Assert.Contains("=== < Jäsenpalvelut ===", ruutu);
            Assert.Contains("Jäsenpalvelun yhteystiedot", ruutu);

            // "Lue lisää" of a content with a sub-page opens the sub-page's contents.
            phone.Invoke(() => ((MobiilijasenkorttiSisaltosivuViewModel)sivu.BindingContext).Items[1].TapCommand.Execute(null));
            ruutu = phone.WaitFor("Miten muutan osoitteeni?");
            // The sub-page's title line shows the tapped content's title.
            Assert.Contains("=== < Usein kysyttyä ===", ruutu);
            Assert.Contains("Jäsenkortti on tässä sovelluksessa.", ruutu);
        }
    }
}

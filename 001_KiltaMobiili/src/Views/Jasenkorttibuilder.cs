using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    /// <summary>
    /// Yhteiset apumetodit jäsenkortin kokoamiseen (brändien JasenkorttiBuilderit käyttävät).
    /// </summary>
    public static class Jasenkorttibuilder
    {
        /// <summary>
        /// Lisää elementin korttikuvan päälle. Sijainti annetaan osuutena kuvan leveydestä ja
        /// korkeudesta, joten se seuraa kuvan kokoa.
        /// </summary>
        /// <param name="osuusVasemmalta">Vasen reuna, osuus kuvan leveydestä (0–1).</param>
        /// <param name="osuusYlhaalta">Yläreuna, osuus kuvan korkeudesta (0–1).</param>
        public static void LisaaElementti(RelativeLayout container, Image kortinKuva, View elementti, double osuusVasemmalta, double osuusYlhaalta)
        {
            container.Children.Add(elementti,
                Constraint.RelativeToView(kortinKuva, (parent, kuva) => kuva.X + kuva.Width * osuusVasemmalta),
                Constraint.RelativeToView(kortinKuva, (parent, kuva) => kuva.Y + kuva.Height * osuusYlhaalta));
        }
    }
}

/*
 * Sets this app's colours and login styling by overriding Tyyliasetukset. A palette of static RGB
 * colours is declared once and mapped onto the base class's colour roles, alongside the base
 * defaults colDefaultMusta, colDefaultValkoinen and colDefaultTransparent. Orange marks icons,
 * highlights and buttons; the two dark blues colour tabs and the main menu; a mid blue colours
 * links. Body, list, login and card text is black on a white view background.
 */
using KiltaMobiili.Asetukset;
using Xamarin.Forms;

namespace Garvivel.Asetukset
{
    public class TyyliasetuksetGarvivel : Tyyliasetukset
    {
        /// <summary>
        /// Each palette entry is built once with Color.FromRgb from red, green and blue channel
        /// values in the 0 to 255 range.
        /// </summary>
        public static readonly Color colGarvivelTummanharmaa = Color.FromRgb(50, 51, 50); // GARVIVEL Tummanharmaa
        public static readonly Color colGarvivelTummansininen1 = Color.FromRgb(47, 75, 130); // GARVIVEL Tummansininen
        public static readonly Color colGarvivelTummansininen2 = Color.FromRgb(52, 91, 160); // GARVIVEL Tummansininen2
        public static readonly Color colGarvivelVaaleansininen1 = Color.FromRgb(49, 166, 211); // GARVIVEL Vaaleansininen
        public static readonly Color colGarvivelVaaleansininen2 = Color.FromRgb(181, 219, 236); // GARVIVEL Vaaleansininen2
        public static readonly Color colGarvivelVaaleansininen3 = Color.FromRgb(105, 186, 231); // GARVIVEL Vaaleansininen3
        public static readonly Color colGarvivelSininen = Color.FromRgb(87, 158, 198); // GARVIVEL Sininen
        public static readonly Color colGarvivelOranssi = Color.FromRgb(230, 121, 31); // GARVIVEL Orange


        /// <summary>
        /// Näytetäänkö kirjaudu-näytöllä taustaväri?
        /// </summary>
        public override bool OnkoLoginTaustavari { get => false; }
        /// <summary>
        /// Näytetäänkö kirjaudu-näytöllä taustakuva?
        /// </summary>
        public override bool OnkoLoginTaustakuva { get => true; }

        /// <summary>
        /// Sets an equal margin of 5 units on all four sides of the main menu.
        /// </summary>
        public override Thickness MainMenuThickness => new Thickness(5, 5, 5, 5);

        public override Color IkoniVari { get => colGarvivelOranssi; }

        public override Color ListaOtsikkovari { get => colDefaultMusta; }

        public override Color LoginTekstivari { get => colDefaultMusta; }
        /// <summary>
        /// Tekstikappaleiden tekstivärit
        /// </summary>
        public override Color TekstiVari { get => colDefaultMusta; }
        /// <summary>
        /// Jäsenkortissa käytettävä tekstin väri
        /// </summary>
        public override Color KortinTekstiVari { get => colDefaultMusta; }
        /// <summary>
        /// Painikkeiden tekstivärit
        /// </summary>
        public override Color PainikeTekstivari { get => colDefaultValkoinen; }
        /// <summary>
        /// Yksittäiset korostettavat ei-vaaleat tekstit
        /// </summary>
        public override Color HuomioVari { get => colGarvivelOranssi; }
        public override Color MainMenuTekstivari { get => colDefaultValkoinen; }
        /// <summary>
        /// Välilehtien tausta
        /// </summary>
        public override Color TabTaustavari { get => colGarvivelTummansininen1; }
        /// <summary>
        /// Buttons pair this orange with the white PainikeTekstivari text.
        /// </summary>
        public override Color PainikeTaustavari { get => colGarvivelOranssi; }
        /// <summary>
        /// Transparent backgrounds for login, card and front page let whatever lies beneath them
        /// show. The login screen is set to use a background image rather than a colour.
        /// </summary>
        public override Color LoginTaustavari { get => colDefaultTransparent; }
        /// <summary>
        /// Näkymien taustaväri
        /// </summary>
        public override Color Taustavari { get => colDefaultValkoinen; }
        public override Color JasenkortinTaustavari { get => colDefaultTransparent; }
        public override Color EtusivunTaustavari { get => colDefaultTransparent; }
        /// <summary>
        /// The main menu uses the lighter of the two dark blues, with white text from
        /// MainMenuTekstivari, while tabs use the darker one.
        /// </summary>
        public override Color MainMenuTaustavari { get => colGarvivelTummansininen2; }
        public override Color LinkkiVari { get => colGarvivelSininen; }
        public override Color LoginLinkkiVari { get => colGarvivelSininen; }
    }
}

/*
 * Supplies the app's default style values. A fixed palette of static read-only colors backs
 * virtual properties for flags, fonts, colors, spacings and thicknesses, and these return the
 * defaults until a subclass overrides them. Many properties read another virtual property rather
 * than a palette field. Overriding one root property, such as IkoniVari, TekstiVari or
 * SyottokenttaTaustavari, therefore also changes every property that chains to it, unless that
 * property is overridden too.
 */
using KiltaMobiili.Language;
using Xamarin.Forms;

namespace KiltaMobiili.Asetukset
{
    /// <summary>Määrittelee sovelluksen tyylittelyyn liittyvät arvot.
    /// Eri arvot määritellään perittävässä luokassa.</summary>
    public class Tyyliasetukset
    {
        /// <summary>
        /// The palette fields are static, so all subclasses share them and cannot replace them; a
        /// subclass changes the look only by overriding the virtual properties that read these
        /// fields.
        /// </summary>
        public static readonly Color colDefaultMusta = Color.Black;
        public static readonly Color colDefaultValkoinen = Color.White;
        public static readonly Color colDefaultPunainen = Color.Red;
        public static readonly Color colDefaultLinkkiSininen = Color.FromHex("0000EE");
        public static readonly Color colDefaultTransparent = Color.Transparent;
        public static readonly Color colDefaultDisabled = Color.Gray;

        /// <summary>
        /// The int overload of Color.FromRgb takes each channel in the 0–255 range.
        /// </summary>
        public static readonly Color colOtsikkoVari = Color.FromRgb(52, 73, 94);
        public static readonly Color colTaustaVari = Color.FromRgb(207, 213, 216);
        public static readonly Color colKorttinakymaTausta = Color.FromRgb(230, 230, 230);
        public static readonly Color colKorttinakymaReunus = Color.FromRgb(200, 200, 200);

        public static readonly Color colTaustaVaalea = Color.FromHex("ededec");
        public static readonly Color colInvalidFieldBackground = Color.FromHex("ffe6e6");
        public static readonly Color colIkoniVari = Color.FromHex("333333");

        /// <summary>
        /// Every flag here defaults to false except OnkoLoginOtsikkoTeksti, which alone returns
        /// true.
        /// </summary>
        public virtual bool OnkoLoginTaustakuva { get { return false; } }
        public virtual bool OnkoLoginTaustavari { get { return false; } }
        public virtual bool OnkoLoginLogo { get { return false; } }
        public virtual bool OnkoKortinNuoliIkoni { get { return false; } }
        public virtual bool OnkoLoginOtsikkoTeksti { get { return true; } }
        public virtual bool OnkoLoginOtsikkoKuva { get { return false; } }
        public virtual bool OnkoTervetuloaTeksti { get { return false; } }
        public virtual double FontinKokokerroin { get { return 1; } }
        public virtual string IconFont { get { return "FontAwesome"; } }
        public virtual string IconBrandFont { get { return "FontAwesomeBrands"; } }
        /// <summary>
        /// Both default font names are null until a subclass supplies a family name.
        /// </summary>
        public virtual string OletusFontti { get { return null; } }
        public virtual string OletusFonttiBold { get { return null; } }

        /// <summary>
        /// Root of an icon-color chain: IkoniVariOmatTiedot, SoMeIkoniVari, IkoniVariSecondary and
        /// IkoniVariUtility all return IkoniVari, so overriding only IkoniVari recolors all five.
        /// </summary>
        public virtual Color IkoniVari { get { return colOtsikkoVari; } }
        public virtual Color IkoniVariOmatTiedot => IkoniVari;
        /// <summary>
        /// Reads colOtsikkoVari directly, not IkoniVari, so an IkoniVari override leaves it
        /// unchanged.
        /// </summary>
        public virtual Color NewsMenuIkoniVari { get { return colOtsikkoVari; } }
        public virtual Color SoMeIkoniVari { get { return IkoniVari; } }
        public virtual Color IkoniVariSecondary => IkoniVari;
        public virtual Color IkoniVariUtility => IkoniVari;
        public virtual Color ListaOtsikkovari => colOtsikkoVari;
        public virtual Color ListaAliotsikkovari => colOtsikkoVari;
        /// <summary>
        /// Feeds SyottokenttaTekstiVari and KorttiOtsikkoTekstiVari; KortinTekstiVari reads the
        /// black palette field itself and ignores a TekstiVari override.
        /// </summary>
        public virtual Color TekstiVari => colDefaultMusta;
        public virtual Color SyottokenttaTekstiVari => TekstiVari;
        public virtual Color KorttiOtsikkoTekstiVari => TekstiVari;
        public virtual Color KortinTekstiVari => colDefaultMusta ;
        /// <summary>
        /// Overriding LoginTekstivari also changes LoginTekstivariEntry and LoginEntryBorderColor.
        /// </summary>
        public virtual Color LoginTekstivari { get { return colDefaultMusta; } }
        public virtual Color LoginTekstivariEntry => LoginTekstivari;
        public virtual Color LoginEntryBorderColor => LoginTekstivari;
        public virtual Color HuomioVari { get { return colDefaultPunainen; } }
        public virtual Color VirhetilanneVari { get { return colDefaultPunainen; } }
        public virtual Color PainikeTekstivari => colDefaultMusta;
        public virtual Color LoginPainikeTekstivari => colDefaultMusta;
        /// <summary>
        /// Both header colors follow MainMenuTekstivari, declared below them; the order does not
        /// matter because each value is computed when read.
        /// </summary>
        public virtual Color MainMenuHeaderTekstivari => MainMenuTekstivari;
        public virtual Color MainMenuHuomioHeaderTekstivari => MainMenuTekstivari;
        public virtual Color MainMenuTekstivari => colDefaultMusta;
        public virtual Color NewsMenuTekstivari { get { return colDefaultValkoinen; } }
        public virtual Color ActivityIndicatorVari { get { return colDefaultValkoinen; } }
        /// <summary>
        /// These getters call Color.FromHex on every read rather than caching the result;
        /// JasenmaksuAvoin and JasenmaksuHyvaksymatta return the same color.
        /// </summary>
        public virtual Color JasenmaksuHyvaksytty { get { return Color.FromHex("3a6225"); } }
        public virtual Color JasenmaksuAvoin { get { return Color.FromHex("d9443a"); } }
        public virtual Color JasenmaksuHyvaksymatta { get { return Color.FromHex("d9443a"); } }
        public virtual Color JasenkortinTaustavari { get { return colTaustaVari; } }

        /// <summary>
        /// Both gradient ends default to the solid card color, so they stay equal unless a subclass
        /// overrides one of them.
        /// </summary>
        public virtual Color JasenkortinTaustavariGradientStart => JasenkortinTaustavari;
        public virtual Color JasenkortinTaustavariGradientEnd => JasenkortinTaustavari;
        public virtual Color KorttinakymanTaustavari { get { return colKorttinakymaTausta; } }
        /// <summary>
        /// Follows LoginPainikeTaustavari, so overriding that button color also changes the login
        /// field border.
        /// </summary>
        public virtual Color LoginSyottokenttaReunusvari => LoginPainikeTaustavari;
        public virtual Color TabTaustavari { get { return colTaustaVari; } }
        public virtual Color LoginTaustavari { get { return colDefaultValkoinen; } }
        public virtual Color EtusivunTaustavari { get { return colTaustaVari; } }
        public virtual Color Taustavari { get { return colTaustaVari; } }
        public virtual Color Taustavari1 { get { return colTaustaVari; } }
        /// <summary>
        /// Feeds SyottokenttaTaustavariEntry and LoginSyottokenttaTaustavari.
        /// </summary>
        public virtual Color SyottokenttaTaustavari { get { return colDefaultTransparent; } }
        public virtual Color SyottokenttaTaustavariEntry => SyottokenttaTaustavari;
        public virtual Color LoginSyottokenttaTaustavari => SyottokenttaTaustavari;
        public virtual Color MainMenuTaustavari { get { return colDefaultValkoinen; } }
        public virtual double MainMenuTaustavariLapinakyvyys { get { return 1; } }
        public virtual Color NewsMenuTaustavari { get { return colDefaultMusta; } }
        public virtual double NewsMenuTaustavariLapinakyvyys { get { return 1; } }
        /// <summary>
        /// Reads the virtual Taustavari, so it follows a subclass's Taustavari override.
        /// </summary>
        public virtual Color OmatTiedotTaustaVari { get { return Taustavari; } }
        public virtual Color ColorButtonVari => colDefaultLinkkiSininen;
        public virtual Color LoginPainikeTaustavariVaalea => colDefaultTransparent;
        public virtual Color PainikeTaustavari => colTaustaVari;
        public virtual Color LoginPainikeTaustavari => colTaustaVari;
        public virtual Color LoginPainikeTaustavariSecondary => colTaustaVari;

        public virtual Color JasenedutKaytettyTaustavari => colDefaultDisabled;
        public virtual Color JasenedutRajoitettuEtuTaustavari => colDefaultPunainen;
        public virtual Color JasenedutArvontaTaustavari => colDefaultPunainen;

        /// <summary>
        /// UrlLinkkiVari follows LinkkiVari, but LoginLinkkiVari reads the palette field and does
        /// not.
        /// </summary>
        public virtual Color LinkkiVari => colTaustaVari;
        public virtual Color LoginLinkkiVari => colTaustaVari;
        public virtual Color UrlLinkkiVari => LinkkiVari;

        public virtual int LoginBorderWidth { get { return 1; } }
        public virtual double MainMenuItemSpacing => 5;
        public virtual int EtusivuElementtiryhmienValit { get { return 4; } }
        public virtual double ViivakoodinKorkeus { get { return 0; } }

        /// <summary>
        /// Thickness takes left, top, right and bottom: 5 on the sides and bottom, 0 on top;
        /// Thickness(10) below puts 10 on all four sides.
        /// </summary>
        public virtual Thickness EtusivunMainMenuItemeidenPadding => new Thickness(5, 0,5,5);
        public virtual Thickness MainMenuThickness => new Thickness(5, 0, 0, 10);
        public virtual Thickness JasenkortinPadding => new Thickness(10);
        public virtual Thickness EtusivunTaustakuvaMargin => new Thickness(0);
        public virtual Aspect EtusivunTaustakuvaAspect => Aspect.AspectFill;
    }
}

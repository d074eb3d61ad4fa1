/*
 * Sets the Evdanor visual theme: switches for the login logo and icons, colours, login border
 * width, barcode height, and the card and front-page layout. The brand colours are public static
 * fields, so other code can use them. The colour overrides pick from these fields or from the
 * inherited colDefault values.
 */
using KiltaMobiili.Asetukset;
using Xamarin.Forms;


namespace Evdanor.Asetukset
{
    public class TyyliasetuksetEvdanor : Tyyliasetukset
    {
        /// <summary>
        /// The card arrow icon and the login heading text are off, while the login logo is on,
        /// matching the LoginLogo image set in AsetuksetEvdanor.
        /// </summary>
        public override bool OnkoKortinNuoliIkoni => false;
        public override bool OnkoLoginLogo => true;
        public override bool OnkoLoginOtsikkoTeksti => false;

        #region Värit
        public override Color IkoniVari => colEvdanorPunainen;
        public override Color TekstiVari => colDefaultMusta;
        public override Color LoginTekstivari => colDefaultMusta;
        public override Color PainikeTekstivari => colDefaultValkoinen;

        public override Color LoginEntryBorderColor => colEvdanorVaaleanharmaa;
        public override Color LoginPainikeTekstivari => colDefaultValkoinen;
        public override Color KortinTekstiVari => colDefaultMusta;

        /// <summary>
        /// Same RGB as colEvdanorPunainen (d8 = 216, 1c = 28, 3f = 63), so both give identical red.
        /// </summary>
        public static readonly Color colEvdanorKirkasPunainen = Color.FromRgb(216, 28, 63);
        public static readonly Color colEvdanorPunainen = Color.FromHex("d81c3f");
        /// <summary>
        /// Dark red (167, 6, 45) backs the activity indicator and the member card; light gray (222,
        /// 222, 222) fills input fields and the login entry border.
        /// </summary>
        public static readonly Color colEvdanorTummanpunainen = Color.FromRgb(167, 6, 45);
        public static readonly Color colEvdanorHarmaa = Color.FromRgb(164, 165, 169);
        public static readonly Color colEvdanorVaaleanharmaa = Color.FromRgb(222, 222, 222);


        public override Color ActivityIndicatorVari => colEvdanorTummanpunainen;
        public override Color JasenkortinTaustavari => colEvdanorTummanpunainen;
        public override Color TabTaustavari => colEvdanorPunainen;
        public override Color Taustavari => colDefaultValkoinen;
        public override Color EtusivunTaustavari => colDefaultValkoinen;
        public override Color PainikeTaustavari => colEvdanorPunainen;
        public override Color LoginPainikeTaustavari => colEvdanorPunainen;
        public override Color SyottokenttaTaustavari => colEvdanorVaaleanharmaa;
        public override Color LoginSyottokenttaTaustavari => colDefaultValkoinen;
        public override Color LoginLinkkiVari => colEvdanorPunainen;
        public override Color LinkkiVari => colEvdanorPunainen;
        #endregion

        /// <summary>
        /// The 2-unit login entry border is drawn in colEvdanorVaaleanharmaa.
        /// </summary>
        public override int LoginBorderWidth => 2;

        public override double ViivakoodinKorkeus => -10;
        /// <summary>
        /// Thickness takes left, top, right, bottom, so the card content gets 57 units of padding
        /// at the top and 10 on each other side.
        /// </summary>
        public override Thickness JasenkortinPadding => new Thickness(10,57,10,10);
        /// <summary>
        /// A left margin of -5 with a right margin of 5 lets the front-page image reach 5 units
        /// past its left edge and stop 5 short on the right. Aspect.Fill then stretches the image
        /// to those bounds without keeping its ratio.
        /// </summary>
        public override Thickness EtusivunTaustakuvaMargin => new Thickness(-5, 000, 5, 5);
        public override Aspect EtusivunTaustakuvaAspect => Aspect.Fill;

    }
}

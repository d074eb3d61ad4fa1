/*
 * Replaces shared UI wording with Evdanor texts, mostly renaming association terms to
 * Ammattiosasto. It does this by overriding Tekstiasetukset properties so that they read from the
 * Evdanor custom content or the inherited Labels. It also narrows one message choice and sets the
 * arrow icon glyph.
 */
using KiltaMobiili.Asetukset;
using Evdanor.Language;

namespace Evdanor.Asetukset
{
    public class TekstiasetuksetEvdanor : Tekstiasetukset
    {

        /// <summary>
        /// Private shortcut that re-reads LanguageManagerEvdanor.CustomContent on every access
        /// rather than keeping a copy.
        /// </summary>
        CustomContent CustomContent => LanguageManagerEvdanor.CustomContent;

        public override string KirjautuminenKtOtsikko => CustomContent.LoginJasennumero;
        public override string OtsikkoEtusivuOmatTiedot => Labels.Jasentiedot;
        public override string KuvausEtusivuOmatTiedot => CustomContent.KuvausOmatTiedot;
        public override string OtsikkoEtusivuYhdistyksenEdut => CustomContent.AmmattiosastonEdut;
        public override string KuvausEtusivuYhdistyksenEdut => CustomContent.SelaaAmmattiosastonEtuja;
        public override string ShareEtusivuJaaSovellusOtsikko => CustomContent.ShareAppTitle;
        public override string ShareEtusivuSuositteleJasenyysTeksti => CustomContent.SuositteleJasenyysTeksti;
        public override string JasenyhdistyksetOtsikko => Labels.Ammattiosastoni;
        public override string JasenyhdistyksetLinkkiOtsikko => Labels.AmmattiosastoniLinkki;
        public override string Jasenyhdistys => Labels.Ammattiosasto;
        public override string SiirryPalveluun => CustomContent.LueLisaa;

        /// <summary>
        /// Only the case of association benefits without union benefits gets the Evdanor text. For
        /// example, liitonEdut false with yhdistystenEdut true returns EiAmmattiosastonEtuja, while
        /// true/true or false/false fall through to the base message with the same three arguments.
        /// </summary>
        public override string GetMsgJasenetujaEiSaatavilla(bool liitonEdut, bool yhdistystenEdut, bool alueEdut = false)
        {
            if (yhdistystenEdut && !liitonEdut)
                return CustomContent.EiAmmattiosastonEtuja;
            return base.GetMsgJasenetujaEiSaatavilla(liitonEdut, yhdistystenEdut, alueEdut);
        }
        public override string PuhelinOtsikko => CustomContent.OmaPuhelin;
        public override string MatkapuhelinOtsikko => CustomContent.Tyopuhelin;

        public override string IconNuoli => "\uF054";


    }



    }

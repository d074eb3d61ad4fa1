/*
 * Builds FieldValidator objects for common Xamarin.Forms controls, which ValidationManager then
 * runs. Each check is a closure that reads its control only when Validate runs. The error message
 * is formatted once, when the validator is built, with the field name in place of {0}.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace KiltaMobiili.AppComponents.Validation
{
    /// <summary>
    /// Luo tavallisimmat kenttätarkistukset.
    /// </summary>
    public static class ValidatorBuilder
    {
        private const string PakollinenTieto = "{0} on pakollinen tieto.";
        private const string VirheellinenSahkoposti = "{0} ei ole kelvollinen sähköpostiosoite.";

        /// <param name="ohitaValilyonnit">Lasketaanko pelkkiä välilyöntejä sisältävä kenttä tyhjäksi.</param>
        public static FieldValidator GetRequiredEntryValidator(Entry entry, string kentanNimi, bool ohitaValilyonnit, string viestinMuoto = PakollinenTieto)
        {
            // The lambda reads entry.Text each time it is checked, so later edits count. With
            // ohitaValilyonnit true, a text of "  " fails; with false, it passes.
            return new FieldValidator(
                () => ohitaValilyonnit ? !string.IsNullOrWhiteSpace(entry.Text) : !string.IsNullOrEmpty(entry.Text),
                string.Format(viestinMuoto, kentanNimi));
        }

        public static FieldValidator GetRequiredDatePickerValidator(DatePicker datePicker, string kentanNimi)
        {
            // An unset picker date equals default(DateTime), which is DateTime.MinValue, so that
            // value counts as empty.
            return new FieldValidator(() => datePicker.Date != default(DateTime), string.Format(PakollinenTieto, kentanNimi));
        }

        public static FieldValidator GetRequiredPickerValidator(Picker picker, string kentanNimi)
        {
            // SelectedIndex is -1 while nothing is chosen.
            return new FieldValidator(() => picker.SelectedIndex >= 0, string.Format(PakollinenTieto, kentanNimi));
        }

        /// <param name="pakollinen">Jos epätosi, tyhjä kenttä hyväksytään.</param>
        public static FieldValidator GetEmailFormatEntryValidator(Entry entry, string kentanNimi, bool pakollinen)
        {
            return new FieldValidator(
                () => string.IsNullOrWhiteSpace(entry.Text)
                    ? !pakollinen
                    : Regex.IsMatch(entry.Text.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$"),
                string.Format(VirheellinenSahkoposti, kentanNimi));
        }
    }
}

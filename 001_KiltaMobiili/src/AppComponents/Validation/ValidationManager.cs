using System;
using System.Collections.Generic;
using System.Linq;
using KiltaMobiili.Language;
using Xamarin.Forms;

namespace KiltaMobiili.AppComponents.Validation
{
    /// <summary>
    /// Kokoaa sivun kenttien tarkistukset.
    /// </summary>
    public class ValidationManager
    {
        private readonly List<FieldValidator> _validators = new List<FieldValidator>();

        public void AddFieldValidator(FieldValidator validator)
        {
            _validators.Add(validator);
        }

        /// <summary>
        /// Ajaa kaikki tarkistukset; tosi, kun jokainen kenttä on kunnossa. Muuten näyttää
        /// epäonnistuneiden tarkistusten viestit ilmoituksena.
        /// </summary>
        public bool Validate()
        {
            // Jokainen tarkistus ajetaan, vaikka aiempi olisi jo epäonnistunut.
            var virheet = _validators.Where(x => !x.Validate()).Select(x => x.ErrorMessage).ToList();
            if (virheet.Any())
            {
                _ = Application.Current.MainPage.DisplayAlert(LanguageManager.Labels.Huomio, string.Join(Environment.NewLine, virheet), LanguageManager.Labels.Ok);
            }
            return !virheet.Any();
        }
    }
}

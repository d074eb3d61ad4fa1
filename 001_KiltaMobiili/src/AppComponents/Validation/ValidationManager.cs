using System.Collections.Generic;
using System.Linq;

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
        /// Ajaa kaikki tarkistukset; tosi, kun jokainen kenttä on kunnossa.
        /// </summary>
        public bool Validate()
        {
            // Jokainen tarkistus ajetaan, vaikka aiempi olisi jo epäonnistunut.
            return _validators.Select(x => x.Validate()).ToList().All(x => x);
        }
    }
}

using System;

namespace KiltaMobiili.AppComponents.Validation
{
    /// <summary>
    /// Yhden kentän tarkistus ja sen virheviesti.
    /// </summary>
    public class FieldValidator
    {
        private readonly Func<bool> _isValid;

        public FieldValidator(Func<bool> isValid, string errorMessage)
        {
            _isValid = isValid;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Viesti, joka kertoo mikä kentässä on vialla.
        /// </summary>
        public string ErrorMessage { get; }

        public bool Validate()
        {
            return _isValid();
        }
    }
}

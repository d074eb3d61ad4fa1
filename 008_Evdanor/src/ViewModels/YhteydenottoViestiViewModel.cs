using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels;
using System;

namespace Evdanor.ViewModels
{
    /// <summary>
    /// One message of a conversation; IsJasenenViesti picks the question or the answer template.
    /// Teksti is HTML.
    /// </summary>
    public class YhteydenottoViestiViewModel : ViewModelBase
    {
        private readonly YhteydenottoViesti _viesti;

        public YhteydenottoViestiViewModel(YhteydenottoViesti viesti)
        {
            _viesti = viesti;
        }

        public bool IsJasenenViesti => _viesti.JasenenViesti;

        public DateTime Lahetetty => _viesti.Lahetetty;

        public string Teksti => _viesti.Teksti;
    }
}

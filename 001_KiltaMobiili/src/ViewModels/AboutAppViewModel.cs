using System;

namespace KiltaMobiili.ViewModels
{
    public class AboutAppViewModel : ViewModelBase
    {
        public string AppName
        {
            get { return Asetukset.Sovellusnimi; }
        }
        public string Otsikko
        {
            get { return Language.LanguageManager.Labels.TietoaSovelluksesta; }
        }
        public string Copyright
        {
            // The year comes from DateTime.Now each time the property is read, so the line follows
            // the device clock.
            get { return string.Format("© {0} Torvoro Oy", DateTime.Now.Year); }
        }
        public string Version
        {
            get { return Language.LanguageManager.Labels.Versionumero + " " + App.AppVersion; }
        }

        public AboutAppViewModel()
        {
        }
    }
}

using Evdanor.AppComponents;
using Evdanor.Language;
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Evdanor.ViewModels
{
    /// <summary>
    /// One contact request (member affair or employment affair) as a card of the Jasenasiat and
    /// Tyosuhdeasiat lists. A request with new messages gets a coloured border.
    /// </summary>
    public class YhteydenottoViewModel : ViewModelBase
    {
        private readonly Yhteydenotto _yhteydenotto;
        private ICommand _naytaKeskusteluCommand;

        public YhteydenottoViewModel(Yhteydenotto yhteydenotto, YhteydenottoAsia yhteydenottoAsia)
        {
            _yhteydenotto = yhteydenotto;
            YhteydenottoAsia = yhteydenottoAsia;
        }

        /// <summary>
        /// The kind of the request; its number is the queue id of the conversation address.
        /// </summary>
        public YhteydenottoAsia YhteydenottoAsia { get; }

        public int Id => _yhteydenotto.Id;

        public string Aihe => _yhteydenotto.Aihe;

        public DateTime Jatetty => _yhteydenotto.Jatetty;

        public DateTime? Vastattu => _yhteydenotto.Vastattu;

        public bool NaytaVastattu => _yhteydenotto.Vastattu.HasValue;

        public string Icon => YhteydenottoAsia == YhteydenottoAsia.Jasenasia
            ? LanguageManagerEvdanor.CustomContent.IconEtusivuJasenasiat
            : LanguageManagerEvdanor.CustomContent.IconEtusivuTyosuhdeasiat;

        public Color IconColor => Asetukset.Tyyli.IkoniVari;

        public Color BorderColor => _yhteydenotto.LoytyyUusiaViesteja ? Asetukset.Tyyli.IkoniVari : Color.Transparent;

        /// <summary>
        /// Opens the conversation of this request on top of the current page.
        /// </summary>
        public ICommand NaytaKeskusteluCommand => _naytaKeskusteluCommand ?? (_naytaKeskusteluCommand = new Command(async () =>
            await Application.Current.MainPage.Navigation.PushAsync(PageManagerEvdanor.GetYhteydenottoKeskusteluPage(this))));
    }
}

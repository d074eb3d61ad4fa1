/*
 * Two list pages derive from YhteystietoLista and differ only in which view model their
 * CreateViewModel override builds, each passing the inherited KiltaAuthenticationManager to it.
 */
using KiltaMobiili.ViewModels;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace KiltaMobiili.Views
{
    public class YhteystietoListaAmmattiosastot : YhteystietoLista
    {
        /// <summary>
        /// Passes null as the third base argument and leaves the base constructor's fourth argument
        /// at its default value.
        /// </summary>
        public YhteystietoListaAmmattiosastot(string title, bool ammattiosastot) : base(title, ammattiosastot, null)
        {
        }

        protected override ViewModelBase CreateViewModel() => new YhteystietoListaAmmattiosastotViewModel(KiltaAuthenticationManager);
    }

    public class YhteystietolistaLuottamusmiehet : YhteystietoLista
    {
        /// <summary>
        /// Forwards every argument to the base unchanged, so callers may omit the last two.
        /// </summary>
        public YhteystietolistaLuottamusmiehet(string title, bool jasenyhdistykset,
            string yhteystiedotHaettuNolla = null, bool naytaTallenna = false) : base(title, jasenyhdistykset, yhteystiedotHaettuNolla, naytaTallenna)
        {}
        
        protected override ViewModelBase CreateViewModel() => new YhteystietoListaLuottamusmiehetViewModel(KiltaAuthenticationManager);
    }
}

/*
 * Holds the event given to its constructor in a read-only field; exposes nothing.
 */
using KiltaMobiili.BLL;

namespace KiltaMobiili.ViewModels
{
    public class TapahtumatiedotViewModel
    {
        private readonly Tapahtuma _tapahtuma;

        public TapahtumatiedotViewModel(Tapahtuma tapahtuma)
        {
            this._tapahtuma = tapahtuma;
        }
    }
}

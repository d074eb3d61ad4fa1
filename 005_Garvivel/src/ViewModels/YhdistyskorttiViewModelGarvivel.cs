/*
 * Association card view model that changes only the additional-info heading, showing the localized
 * vehicle-count label from CustomContent.
 */
using System.Collections.Generic;
using KiltaMobiili.BLL;
using KiltaMobiili.ViewModels;
using Garvivel.Language;

namespace Garvivel.ViewModels
{
    public class YhdistyskorttiViewModelGarvivel : YhdistyskorttiViewModel
    {
        public YhdistyskorttiViewModelGarvivel(Taho yhdistys, Jasenyys jasenyys, IEnumerable<Rooli> roolit) : base(yhdistys, jasenyys, roolit)
        {
        }

        public override string LisatiedotOtsikko { get => LanguageManagerGarvivel.CustomContent.AjoneuvojenLkm; }
    }
}

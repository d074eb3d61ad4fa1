/*
 * Reduces either a membership or a contact to a display name and an id, so the feedback form has
 * one recipient type for both sources. For a membership, the association's TahoId is used as the
 * id.
 */
using KiltaMobiili.AppComponents;
using KiltaMobiili.BLL;

namespace KiltaMobiili.ViewModels
{
    public class PalautteenSaajaViewModel
    {
        public PalautteenSaajaViewModel(Jasenyys jasenyys)
        {
            Nimi = jasenyys.Jasenyhdistys.KokoNimi;
            Id = jasenyys.Jasenyhdistys.TahoId;
        }

        public PalautteenSaajaViewModel(Yhteystieto yhteystieto)
        {
            Nimi = yhteystieto.Nimi;
            Id = yhteystieto.Id;
        }

        public string Nimi { get; set; }
        public int Id { get; set; }
    }
}

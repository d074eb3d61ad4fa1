using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.Views;
using Xamarin.Forms;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// Materiaalin viewmodel.
    /// </summary>
    public class MateriaaliViewModel : ViewModelBase
    {
        /// <summary>
        /// Parametrillinen konstruktori.
        /// </summary>
        /// <param name="nimi">Materiaalin tai materiaalilajin nimi.</param>
        /// <param name="root">Materiaalin tai materiaalilajin root.</param>
        /// <param name="koko">Materiaalin koko.</param>
        /// <param name="icon">Ikoni.</param>
        public MateriaaliViewModel(string nimi, string koko, object root, string icon)
        {
            // Categories are created with a null Koko. Root holds the underlying Materiaalilaji,
            // Materiaalialilaji or Materiaali object.
            Nimi = nimi;
            Root = root;
            Koko = koko;
            Icon = icon;   
        }

        /// <summary>
        /// Materiaalin tai materiaalilajin root.
        /// </summary>
        public object Root { get; set; }

        /// <summary>
        /// Materiaalin tai materiaalilajin nimi.
        /// </summary>
        public string Nimi { get; set; }

        /// <summary>
        ///  Materiaalin koko.
        /// </summary>
        public string Koko { get; set; }

        /// <summary>
        /// Ikoni.
        /// </summary>
        public string Icon { get; set; }
    }

    /// <summary>
    /// Materiaalilista.
    /// </summary>
    public class MateriaalilistaViewModel : System.Collections.ObjectModel.ObservableCollection<MateriaaliViewModel>
    {
        public MateriaalilistaViewModel() : base()
        {

        }
    }
}

/*
 * Defines the selectable benefit categories and lets each one load its own benefits. The selection
 * view model builds three EtuKategoria entries with localized names. EtuKategoria.LataaEdut
 * creates a fresh EdutJaAlennuksetViewModel, loads either national or association data depending
 * on Id, and keeps the first resulting category in Edut.
 */
using System;
using System.Linq;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;

using Xamarin.Forms;
using System.Collections.ObjectModel;
using KiltaMobiili.Views;
using KiltaMobiili.AppComponents;

namespace KiltaMobiili.ViewModels
{
    public class EtuKategoria
    {
        public string Nimi { get; set; }
        public EtuKategoriat Id { get; set; }

        /// <summary>
        /// A plain field with no change notification; it stays null until LataaEdut finishes a
        /// matching branch.
        /// </summary>
        public JasenetukategoriaViewModel Edut;

        /// <summary>
        /// Being async void, the method cannot be awaited, so Edut is filled later with no signal
        /// to the caller.
        /// </summary>
        public async void LataaEdut()
        {
            if (Id == EtuKategoriat.Valtakunnalliset)
            {
                var edutJaAlennuksetVM = new EdutJaAlennuksetViewModel();
                await edutJaAlennuksetVM.LoadData(true, false);
                // Only the first category is kept; the null-conditional gives null when the load
                // left Kategoriat unset.
                Edut = edutJaAlennuksetVM.Kategoriat?.FirstOrDefault();
            }
            else if (Id == EtuKategoriat.Yhdistyskohtaiset)
            {
                var edutJaAlennuksetVM = new EdutJaAlennuksetViewModel();
                await edutJaAlennuksetVM.LoadData(false, true);
                Edut = edutJaAlennuksetVM.Kategoriat?.FirstOrDefault();
            }
        }
    }

    public class EdutJaAlennuksetValintaViewModel : ViewModelBase
    {
        public ObservableCollection<EtuKategoria> ErilaisetEtuKategoriat { get; set; }

        public EdutJaAlennuksetValintaViewModel()
        {
            // The order of the entries here is the order in which they are listed.
            ErilaisetEtuKategoriat = new ObservableCollection<EtuKategoria>()
            {
                new EtuKategoria(){ Nimi = Language.LanguageManager.Labels.ValtakunnallisetEdut, Id = EtuKategoriat.Valtakunnalliset  },
                new EtuKategoria(){ Nimi = Language.LanguageManager.Labels.YhdistyskohtaisetEdut, Id = EtuKategoriat.Yhdistyskohtaiset  },
                new EtuKategoria(){ Nimi = Language.LanguageManager.Labels.AlueellisetEdut, Id = EtuKategoriat.Alueelliset  },
            };
        }
    }
}

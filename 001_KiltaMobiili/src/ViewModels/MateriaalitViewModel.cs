/*
 * Shows one level of a material browser as a list of MateriaaliViewModel rows in
 * NaytettavaMateriaalit. The parameterless constructor leaves the list null, and LataaMateriaalit
 * then fetches the top-level categories from the server. The two list constructors fill it at once
 * from subcategories or materials, and each row keeps its source object in Root. LataaMateriaalit
 * sets IsError and a message when the fetch fails or the list ends up empty.
 */
using KiltaMobiili.Language;
using KiltaMobiili.AppComponents;
using KiltaMobiili.Asetukset;
using KiltaMobiili.BLL;
using KiltaMobiili.WebApi;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace KiltaMobiili.ViewModels
{
    /// <summary>
    /// ViewModel views / materiaalit
    /// </summary>
    public class MateriaalitViewModel : ViewModelBase
    {
        /// <summary>
        /// Materiaalilajit.
        /// </summary>
        private ObservableCollection<Materiaalilaji> materiaalilajit;

        /// <summary>
        /// Näytettävät materiaalilajit tai materiaalit?
        /// </summary>
        private MateriaalilistaViewModel naytettavaMateriaalit;

        /// <summary>
        /// Virheviesti.
        /// </summary>
        protected string virheviesti;

        /// <summary>
        /// Virhe?
        /// </summary>
        protected bool isError;

        /// <summary>
        /// Näytettävät materiaalilajit tai materiaalit?
        /// </summary>
        public MateriaalilistaViewModel NaytettavaMateriaalit
        {
            get { return naytettavaMateriaalit; }
            set { naytettavaMateriaalit = value; OnPropertyChanged("NaytettavaMateriaalit"); }
        }

        /// <summary>
        /// Virheviesti.
        /// </summary>
        public string Virheviesti
        {
            get { return virheviesti; }
            set { virheviesti = value; OnPropertyChanged("Virheviesti"); }
        }

        /// <summary>
        /// Virhe?
        /// </summary>
        public bool IsError
        {
            get { return isError; }
            set { isError = value; OnPropertyChanged("IsError"); }
        }

        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; OnPropertyChanged("Title"); }
        }

        /// <summary>
        /// Konstruktori.
        /// </summary>
        public MateriaalitViewModel() : base()
        {
            // NaytettavaMateriaalit stays null here, which is what makes LataaMateriaalit fetch
            // categories from the server.
            Title = LanguageManager.Labels.Materiaalit;
        }

        /// <summary>
        /// Parametrillinen konstruktori.
        /// </summary>
        /// <param name="materiaalialilajit">Materiaalialilajilista.</param>
        public MateriaalitViewModel(ICollection<Materiaalialilaji> materiaalialilajit, string title)
        {
            NaytettavaMateriaalit = new MateriaalilistaViewModel();

            foreach (Materiaalialilaji materiaalilaji in materiaalialilajit)
            {
                // Subcategory rows have no size text; Root keeps the subcategory object and the
                // icon comes from the settings texts.
                NaytettavaMateriaalit.Add(new MateriaaliViewModel(materiaalilaji.Nimi, null, materiaalilaji, this.Asetukset.Tekstit.IconMateriaalitLaji));
            }
            Title = title;
        }

        /// <summary>
        /// Parametrillinen konstruktori.
        /// </summary>
        /// <param name="materiaalit">Materiaalilista.</param>
        public MateriaalitViewModel(ICollection<Materiaali> materiaalit, string title)
        {
            NaytettavaMateriaalit = new MateriaalilistaViewModel();

            foreach (Materiaali materiaali in materiaalit)
            {
                // Example: a material with no Linkki shows its Koko, and one with a Linkki shows
                // the link's host name instead. A Linkki that is not an absolute URI makes the Uri
                // constructor throw.
                string koko = materiaali.Linkki == null ? materiaali.Koko : new Uri(materiaali.Linkki).Host;
                NaytettavaMateriaalit.Add(new MateriaaliViewModel(materiaali.Nimi, koko, materiaali, this.Asetukset.Tekstit.IconMateriaalitMateriaali));
            }

            Title = title;    
        }

        public async void LataaMateriaalit()
        {
            IsBusy = true;
            IsError = false;

            // Only a list that was never filled is fetched, so instances built from a list skip
            // the request and go straight to the empty check.
            if (NaytettavaMateriaalit == null)
            {
                var MateriaalilajitResult = await new MateriaalitWebRepository(Asetukset.WebApiUrl, KiltaAppContext.KiltaAuthenticationManager.AuthenticationToken).GetAll();

                if (MateriaalilajitResult.StatusOk)
                {
                    NaytettavaMateriaalit = new MateriaalilistaViewModel();

                    // The fetched categories are kept in materiaalilajit as well as being turned
                    // into rows.
                    materiaalilajit = new ObservableCollection<Materiaalilaji>(MateriaalilajitResult.Result);

                    if (materiaalilajit.Any())
                    {
                        foreach (Materiaalilaji materiaalilaji in materiaalilajit)
                        {
                            NaytettavaMateriaalit.Add(new MateriaaliViewModel(materiaalilaji.Nimi, null, materiaalilaji, this.Asetukset.Tekstit.IconMateriaalitLaji));
                        }
                    }
                }
                else
                {
                    // On failure the list stays null, so a later call tries the fetch again.
                    IsError = true;
                    Virheviesti = LanguageManager.Messages.TapahtuiTuntematonVirhe;
                }
            }

            // Example: a null list gives null == false, which is false, so the unknown-error text
            // from the failed fetch stays. An empty list, whether fetched or passed in, gives the
            // not-found text.
            if (NaytettavaMateriaalit?.Any() == false)
            {
                IsError = true;
                Virheviesti = LanguageManager.Messages.MateriaalejaEiLoytynyt;
            }

            IsBusy = false;
        }
    }
}

/*
 * A placeholder page that, whenever it appears, shows a notice alert and then, once that alert is
 * dismissed, pops itself off the navigation stack.
 */
using KiltaMobiili.BasePages;
using System;
using Xamarin.Forms;

namespace KiltaMobiili.Views
{
    public class UnderConstruction : ContentPage
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ShowMessage();


        }
        async void ShowMessage()
        {
            await DisplayAlert("Ilmoitus", "Tietoja ei saatavilla", "Palaa takaisin");
            await Navigation.PopAsync();
        }
    }
}

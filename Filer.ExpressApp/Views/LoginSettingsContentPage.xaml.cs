/*
 * Shows and saves the service address setting: the text box is filled from persistent settings,
 * and on save the trimmed text goes to both the app-wide in-memory value and persistent storage,
 * then the modal page closes.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace Filer.ExpressApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginSettingsContentPage : ContentPage
    {
        public LoginSettingsContentPage()
        {
            InitializeComponent();

            txtFXServerURL.Text = CrossSettings.Current.GetValueOrDefault("FXServiceURL", "https://cloud.docserver.example/FXService");
        }

        void btnSave_Clicked(object sender, EventArgs e)
        {
            StaticItems.AppWideItems.FXServiceURL = txtFXServerURL.Text.Trim();
            // The same trimmed text is stored again, so the saved setting matches the in-memory
            // value the next time the page opens.
            CrossSettings.Current.AddOrUpdateValue("FXServiceURL", txtFXServerURL.Text.Trim());

            Navigation.PopModalAsync();
        }
    }
}

/*
 * Restores the last entered user name, password and account ID from persisted settings and saves
 * them again on each sign-in attempt. The service address is reloaded from settings each time the
 * page appears, so a value changed while the page was hidden is picked up when it shows again. A
 * sign-in dims the form and shows a spinner, authenticates with that address, stores the result
 * app-wide and then switches navigation; any failure is shown in an alert.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using FenleNix.Platform;
using Plugin.Settings;

namespace Filer.ExpressApp.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginContentPage : ContentPage
	{
		public LoginContentPage()
		{
			InitializeComponent();
			// Must follow InitializeComponent, since it writes to the named entry fields that call
			// creates.
			GetStartupOptionSettings();
		}

		void LoginPage_Appearing(object sender, EventArgs e)
		{
			Filer.ExpressApp.StaticItems.AppWideItems.FXServiceURL = CrossSettings.Current.GetValueOrDefault("FXServiceURL", "https://app-server.example/FXService");
		}

        #region Subroutines

        private void GetStartupOptionSettings()
        {
			// Any failure reading settings is swallowed, leaving the fields as the XAML defined
			// them.
			try
			{
	            txtUserName.Text = CrossSettings.Current.GetValueOrDefault("txtUserName", "");
	            txtPasword.Text = CrossSettings.Current.GetValueOrDefault("txtPasword", "");
	            txtAccountID.Text = CrossSettings.Current.GetValueOrDefault("txtAccountID", "demo");
			}
			catch(Exception)
			{
			}
        }

		private void StartLongRunningOperation()
		{
			loadingItems.IsRunning = true;
			loadingItems.IsVisible = true;
			grdMainContent.Opacity = 0.1;
		}
		private void StopLongRunningOperation()
		{
			loadingItems.IsVisible = false;
			loadingItems.IsRunning = false;
			grdMainContent.Opacity = 1.0;
		}


        private void SetStartupOptionSettings()
        {
			try
			{
	            CrossSettings.Current.AddOrUpdateValue("txtUserName", txtUserName.Text.Trim());
	            CrossSettings.Current.AddOrUpdateValue("txtPasword", txtPasword.Text.Trim());
	            CrossSettings.Current.AddOrUpdateValue("txtAccountID", txtAccountID.Text.Trim());
			}
			catch(Exception)
			{
			}
        }

		/// <summary>
		/// The first call generates "FXGo-" plus a new GUID and persists it, and later calls return
		/// the stored value; "notset" marks that no ID exists yet.
		/// </summary>
		private string GetDeviceID()
		{
			string DeviceID = CrossSettings.Current.GetValueOrDefault("DeviceID", "notset");
			if (DeviceID == "notset")
			{
				DeviceID = "FXGo-" + Guid.NewGuid().ToString();

	            CrossSettings.Current.AddOrUpdateValue("DeviceID", DeviceID);
			}

			return DeviceID;
		}	
        #endregion

        #region Event Handlers

        async void btnAuthenticateUser_Clicked(object sender, EventArgs e)
        {
            try
            {
				// Saved before authenticating, so the entered values persist even when sign-in
				// fails.
				SetStartupOptionSettings();
				StartLongRunningOperation();
			
				Filer.ExpressApp.StaticItems.AppWideItems.AuthenticationMdl = await new stdUsers().AuthenticateUser(
														Filer.ExpressApp.StaticItems.AppWideItems.FXServiceURL,
                                                        txtUserName.Text.Trim(), 
                                                        txtPasword.Text.Trim(),
                                                        txtAccountID.Text.Trim(),
														GetDeviceID()
								);


				// Reached only if AuthenticateUser completes without throwing.
				FXNavigationInterface.SetLockerMain();
    		}
            catch (Exception ex)
            {
				StopLongRunningOperation();
            	await DisplayAlert("FX", ex.Message, "Ok");
    		}
			finally
			{
				// Runs on success and failure alike; the call in the catch hides the spinner
				// before the alert is awaited.
				StopLongRunningOperation();
			}
    	}

            async void btnSettings_ItemTapped(object sender, EventArgs e)
            {
                await Navigation.PushModalAsync(new LoginSettingsContentPage());
            }

	    #endregion
    }
}

using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Filer.ExpressApp
{
    public partial class App : Application
    {

		/// <summary>
		/// Each idiom checks only its own static page, so the other may stay null.
		/// </summary>
		public App()
		{
			InitializeComponent();

			// Every idiom other than Phone and Desktop takes the master-detail branch below, not
			// only tablets.
			if (Device.Idiom == TargetIdiom.Phone || Device.Idiom == TargetIdiom.Desktop) //if the App rolls out on a phone or a desktop
            {
				//if this static reference hasnt been set, it would no liked to be assigned to the Xamarin.Forms.Application.Current.Mainpage
                if (StaticItems.AppWideItems.TopLockerNavPgStaticRef == null) 
                    FXNavigationInterface.Begin(); 
                else 
					//otherwise  lets set the MainPAge to this static reference Password protected Nav page
                    Xamarin.Forms.Application.Current.MainPage = StaticItems.AppWideItems.TopLockerNavPgStaticRef;
            }
            else //or if it rolls out on a tablet (Android) or a Simulator tablet
            {
				//if this static reference hasnt been set, it would no liked to be assigned to the Xamarin.Forms.Application.Current.Mainpage
                if (StaticItems.AppWideItems.TopMasterDetailLockerPgStaticRef == null) 
                    FXNavigationInterface.Begin(); 
                else 
					//otherwise  lets set the MainPage to this static reference Master Detail page
                    Xamarin.Forms.Application.Current.MainPage = StaticItems.AppWideItems.TopMasterDetailLockerPgStaticRef; 
            }
		}

        /// <summary>
        /// Needs TopLockerNavPgStaticRef set before the call; in this class only the phone and
        /// desktop path reads it. Being async void, callers cannot await the push or catch its
        /// exceptions.
        /// </summary>
        public static async void PushNewLockerMasterPage(Page MasterPageToSet)
        {
            await StaticItems.AppWideItems.TopLockerNavPgStaticRef.PushAsync(MasterPageToSet);    
              
        }

		protected override void OnStart ()
		{
			// Handle when your app starts
		}

		protected override void OnSleep ()
		{
			// Handle when your app sleeps
		}

		protected override void OnResume ()
		{
			// Handle when your app resumes
		}
	}
}

/*
 * Starts the Android app and hosts the Xamarin.Forms UI. On creation it sets the tab and toolbar
 * layouts, runs the base activity setup, initializes Forms with this activity, then loads the
 * shared App.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Provider;

using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific.AppCompat;
using Filer.ExpressApp;


namespace FenleNixApp.Droid
{
    /// <summary>
    /// Rotation and screen-size changes are handled by this running activity instead of destroying
    /// and recreating it.
    /// </summary>
    [Activity(Label = "FX", Icon = "@drawable/square", Theme = "@style/MainTheme", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {


            // These layout resources are assigned before base.OnCreate, which builds the app bar
            // and tabs from them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            // Forms must be initialized before LoadApplication creates and displays the shared
            // App.
            Xamarin.Forms.Forms.Init(this, bundle);



            LoadApplication(new App());


        }
    }
}

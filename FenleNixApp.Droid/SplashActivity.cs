/*
 * Shows a splash theme at launch and starts MainActivity after a short pause. Because NoHistory is
 * set, the splash drops off the back stack once MainActivity opens.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using FenleNix.Platform.Models;

namespace FenleNixApp.Droid
{
    [Activity(Label = "FenleNix", Theme = "@style/MyTheme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        static readonly string TAG = "X:" + typeof(SplashActivity).Name;

        public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
        {
            base.OnCreate(savedInstanceState, persistentState);
        }

        // Prevents the user from backing out of the loading screen
        public override void OnBackPressed() { }

        protected override void OnResume()
        {
            base.OnResume();
            
            // The delay runs as a thread-pool task so OnResume returns at once. Each resume starts
            // it again.
            Task startupWork = new Task(() => { SimulateStartup(); });
            startupWork.Start();  
        }

        async void SimulateStartup()
        {
            // The 750 ms delay keeps the splash screen visible briefly before switching.
            await Task.Delay(750);
            StartActivity(new Intent(Application.Context, typeof(MainActivity)));
        }
    }
}

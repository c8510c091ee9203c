/*
 * Switches the app's root page between a login screen and a file cabinet browser, keeping the
 * pages in shared static fields on AppWideItems so they are reused across calls. Begin clears the
 * cabinet pages and shows the login page. SetLockerMain builds the folder navigation page and
 * makes it the root on phone and desktop; on other idioms it becomes the master of a master-detail
 * page with a separate detail navigation stack. SetLockerDetailsPage pushes onto whichever stack
 * the idiom uses, so SetLockerMain must have run first.
 */
using System;
using Xamarin.Forms;
using Filer.ExpressApp.StaticItems;

namespace Filer.ExpressApp
{
    public class FXNavigationInterface
    {
        public static void SetLockerMain()
        {
            // The folder navigation page is created once and reused until Begin clears it.
            if (AppWideItems.TopLockerNavPgStaticRef == null)
            {
                AppWideItems.TopLockerNavPgStaticRef =
                    new NavigationPage(new Views.FoldersContentPage()) { Title = "File Cabinets" };
            }
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone:
                case TargetIdiom.Desktop:
                    Application.Current.MainPage = AppWideItems.TopLockerNavPgStaticRef;
                    break;
                case TargetIdiom.Unsupported:
                case TargetIdiom.Tablet:
                case TargetIdiom.TV:
                case TargetIdiom.Watch:
                    // Built only on the first call after Begin; later calls reuse the same
                    // master-detail page and its detail stack.
                    if (null == AppWideItems.TopMasterDetailLockerPgStaticRef)
                    {
                        AppWideItems.TopMasterDetailLockerPgStaticRef = new MasterDetailPage
                        {
                            Master = AppWideItems.TopLockerNavPgStaticRef
                        };
                        // The detail side starts with an empty placeholder page that stays as the
                        // root of the detail stack.
                        AppWideItems.TopLockerDetailsNavPgStaticRef = new NavigationPage(new ContentPage() { Title = "File Cabinets" });
                        NavigationPage.SetHasNavigationBar(AppWideItems.TopLockerDetailsNavPgStaticRef, true);
                        NavigationPage.SetHasBackButton(AppWideItems.TopLockerDetailsNavPgStaticRef, false);
                        AppWideItems.TopMasterDetailLockerPgStaticRef.Detail = AppWideItems.TopLockerDetailsNavPgStaticRef;
                    }
                    Application.Current.MainPage = AppWideItems.TopMasterDetailLockerPgStaticRef;
                    break;
            }

        }
        public static void Begin()
        {
            // Clearing the cabinet pages makes SetLockerMain rebuild them for the next session,
            // while the login page is kept and reused.
            AppWideItems.TopLockerNavPgStaticRef = null;
            AppWideItems.TopLockerDetailsNavPgStaticRef = null;
            AppWideItems.TopMasterDetailLockerPgStaticRef = null;
            if (AppWideItems.LoginPgStaticRef == null)
            {
                AppWideItems.LoginPgStaticRef = new Views.LoginContentPage();
            }
            Application.Current.MainPage = AppWideItems.LoginPgStaticRef;
        }

        /// <summary>
        /// Shows DetailsPageToSet as the locker details page
        /// </summary>
        /// <param name="DetailsPageToSet"></param>
        public static async void SetLockerDetailsPage(Page DetailsPageToSet)
        {
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone:
                case TargetIdiom.Desktop:
                    // Phone and desktop stack the details page on top of the folder list, so the
                    // back button returns to that list.
                    await AppWideItems.TopLockerNavPgStaticRef.PushAsync(DetailsPageToSet);
                    break;
                case TargetIdiom.Unsupported:
                case TargetIdiom.Tablet:
                case TargetIdiom.TV:
                case TargetIdiom.Watch:

                    NavigationPage.SetHasNavigationBar(DetailsPageToSet, true);
                    NavigationPage.SetHasBackButton(DetailsPageToSet, false);
                    // Popping to the root first leaves only the placeholder under the new page, so
                    // each details page replaces the previous one instead of stacking. Both steps
                    // run without animation.
                    await AppWideItems.TopLockerDetailsNavPgStaticRef.PopToRootAsync(false);
                    await AppWideItems.TopLockerDetailsNavPgStaticRef.PushAsync(DetailsPageToSet, false);

                    break;
            }
        }
    }
}

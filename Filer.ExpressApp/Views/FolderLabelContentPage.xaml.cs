/*
 * Shows the labels of one folder in a list, fetched asynchronously through stdFolders using the
 * app-wide auth model and the folder's locker and folder IDs. A caller sets FolderMdl or calls
 * LoadFolderIndexes, and the first Appearing event triggers one load.
 */
using FenleNix.Platform;
using FenleNix.Platform.Models;
using System;
using System.Collections.Generic;
using Filer.ExpressApp.StaticItems;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Filer.ExpressApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FolderLabelContentPage : ContentPage
    {
        bool IsFirstLoad { get; set; }
        public FolderLabelContentPage()
        {
            InitializeComponent();
            IsFirstLoad = true;
            this.Appearing += FolderInfoPage_Appearing;
        }
        public FolderModel FolderMdl { get; set; }
        private void FolderInfoPage_Appearing(object sender, EventArgs e)
        {
            try
            {
                // Only the first appearance loads, so returning to this page from a pushed page
                // keeps the current list.
                if (IsFirstLoad)
                {
                    LoadFolderLabels();
                    IsFirstLoad = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reloads immediately without touching IsFirstLoad; if called before the page first
        /// appears, the Appearing handler loads a second time.
        /// </summary>
        public void LoadFolderIndexes(FolderModel FolderMdl)
        {
            this.FolderMdl = FolderMdl;
            LoadFolderLabels();
        }
        async void LoadFolderLabels()
        {
            try
            {
                loadingItems.IsRunning = true;
                loadingItems.IsVisible = true;
                grdMainContent.Opacity = .1;

                var stdFolders = new stdFolders();
                // FolderMdl must be set before this runs; if it is null, the exception is caught
                // below and shown in an alert like any fetch failure.
                lstResults.ItemsSource = await stdFolders.GetFolderLabelData(AppWideItems.GetAuthMdl(), FolderMdl.LockerID, FolderMdl.FolderID);
            }
            catch (Exception ex)
            {
                await DisplayAlert("FX", ex.Message, "Ok");
            }
            finally
            {
                // Runs on success and on failure, so the spinner never stays visible and the
                // content is always undimmed.
                loadingItems.IsVisible = false;
                loadingItems.IsRunning = false;
                grdMainContent.Opacity = 1;
            }
        }
    }
}

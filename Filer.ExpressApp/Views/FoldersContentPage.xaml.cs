/*
 * Shows the folders of a chosen locker and lets the user open one. On first appearance the page
 * loads the lockers into the picker and selects the first one, which raises SelectedIndexChanged
 * and starts the first folder fetch. FindFolders clears the list, shows a spinner, fetches the
 * folders and copies each one into a FolderViewModel, dropping results from any fetch that a newer
 * one has replaced. Tapping a row marks that folder active and opens its records page. Tapping a
 * row's image marks it active, scrolls to it and shows its labels page.
 */
using System;
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenleNix.Platform;
using FenleNix.Platform.Models;
using Filer.ExpressApp.ViewModels;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Filer.ExpressApp.Views{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FoldersContentPage : ContentPage
    {
        /// <summary>
        /// Stays true until the first locker load succeeds, so lockers are fetched only once even
        /// though Appearing fires each time the page returns.
        /// </summary>
        bool HasInitializationCompleted { get; set; }
        /// <summary>
        /// Each fetch takes the next number. If the picker starts fetch 1 and a Search tap then
        /// starts fetch 2, fetch 1 sees 1 != 2 when it returns and adds nothing.
        /// </summary>
        int LatestFetch;
        public ObservableCollection<FolderViewModel> FolderCollection { get; set; }

        public FoldersContentPage(){
            FolderCollection = new ObservableCollection<FolderViewModel>();
            InitializeComponent();
            HasInitializationCompleted = true;
            // Gives FindFolders a string to call Trim on before the user types anything.
            txtFolderSearch.Text = "";

            #region Event Registrations

                this.Appearing += FolderContentPage_Appearing;
                cmbLockers.SelectedIndexChanged += cmbLockers_SelectedIndexChanged;
                
            #endregion

            this.ToolbarItems.Add(new ToolbarItem("Filter","menubars.png", async () => {
                // True only when the user taps the Logout button.
                var ConfirmLogout = await DisplayAlert("FX","Logout","Logout","Cancel");
                if(ConfirmLogout ==  true){
                    await (new stdUsers()).Logout(StaticItems.AppWideItems.GetAuthMdl());
                    FXNavigationInterface.Begin();
                }
            }, ToolbarItemOrder.Default, 0));
        }
        protected override bool OnBackButtonPressed(){
            // Returning true consumes the hardware back press, so it cannot leave this page.
            return true;
        }

        private async void LstFolders_ItemTapped(object sender, ItemTappedEventArgs e){
            try{
                var FolderVMdl = e.Item as FolderViewModel;
                if(FolderVMdl != null){
                    // Marks the folder active without scrolling, then opens that folder's records
                    // page.
                    await ActivateFolderItem(FolderVMdl, false);
                    App.PushNewLockerMasterPage(new RecordsContentPage(){FolderMdl = FolderVMdl});
                }
            }catch(Exception ex){
                await DisplayAlert("FX", ex.Message, "Ok");
            }
        }

        private async Task ActivateFolderItem(FolderViewModel FolderVMdl2Activate, bool BringIntoView){
            try{
                // When there is no collection, it waits half a second and then returns without
                // marking any folder.
                if(this.FolderCollection == null){
                    await Task.Delay(500);
                    return;
                }

                // Folders are matched by FolderID, not by reference. Each matching folder becomes
                // active and every other folder becomes inactive.
                foreach(FolderViewModel FolderVMdl in this.FolderCollection){
                    if(FolderVMdl.FolderID ==  FolderVMdl2Activate.FolderID){
                       FolderVMdl.SetAsTheActiveFolder();
                       
                       if(BringIntoView == true){
                            lstFolders.SelectedItem = FolderVMdl2Activate;
                            lstFolders.ScrollTo(FolderVMdl2Activate, ScrollToPosition.MakeVisible, true);
                       }
                    }else{
                        FolderVMdl.SetAsAnInActiveFolder();
                    }
                }
            }catch(Exception){
            
            }
        }

        private void btnDoTheSearch_Clicked(object sender, EventArgs e){
            this.FindFolders();
        }

        private async void OnTapGestureRecognizerTapped(object sender, EventArgs e)
        {
            try{
                // The image's BindingContext is its row's FolderViewModel. A sender that is not an
                // Image throws here, and the catch below shows the error.
                var FolderVMdl = (sender as Image).BindingContext as FolderViewModel;
                await ActivateFolderItem(FolderVMdl, true);
                // Off phones, a FolderLabelContentPage already showing in the detail navigation
                // page is reused with the new folder's indexes. In any other case a new labels
                // page is set.
                if(Device.Idiom != TargetIdiom.Phone && StaticItems.AppWideItems.TopLockerDetailsNavPgStaticRef != null && StaticItems.AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage != null && StaticItems.AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage.GetType() == typeof(FolderLabelContentPage)){
                    (StaticItems.AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage as FolderLabelContentPage).LoadFolderIndexes(FolderVMdl);
                }else{
                    FXNavigationInterface.SetLockerDetailsPage(new FolderLabelContentPage(){FolderMdl = FolderVMdl});
                }
            }catch(Exception ex){
                await DisplayAlert("FX", ex.Message, "Ok");
            }
        }

        private void StartLongRunningOperation(){
            loadingItems.IsRunning = true;
            loadingItems.IsVisible = true;
            // Dims the main content while the spinner runs. StopLongRunningOperation sets the
            // opacity back to full.
            grdMainContent.Opacity = 0.1;
        }

        private void StopLongRunningOperation(){
            loadingItems.IsVisible = false;
            loadingItems.IsRunning = false;
            grdMainContent.Opacity = 1.0;
        }

        /// <summary>
        /// async void: callers cannot await it, so a picker change and a Search tap can run
        /// overlapping fetches; only the latest one fills the collection.
        /// </summary>
        private async void FindFolders(){
            try{
                try{
                    StartLongRunningOperation();
                    var ThisFetch = ++LatestFetch;
                    // Clearing before the await makes the old folders disappear at once.
                    FolderCollection.Clear();
                    var SelectedLockerMdl = cmbLockers.SelectedItem as LockerModel;
                    // A missing locker selection throws here, and the error is shown.
                    var FoldersFetched = await (new stdFolders()).GetFolders(StaticItems.AppWideItems.GetAuthMdl(), SelectedLockerMdl.LockerID, "", txtFolderSearch.Text.Trim());
                    if(ThisFetch != LatestFetch) return;
                    
                    foreach(var FolderItem in FoldersFetched){
                        // The JSON round trip copies the fetched item into a FolderViewModel by
                        // matching property names.
                        var FolderVMdl = JsonConvert.DeserializeObject<FolderViewModel>(JsonConvert.SerializeObject(FolderItem));
                        FolderCollection.Add(FolderVMdl);
                    }
                }catch(Exception ex){
                    StopLongRunningOperation();
                    await DisplayAlert("FX", ex.Message, "Ok");
                }
            }finally{
                // Also runs on the early return taken by a replaced fetch.
                StopLongRunningOperation();
            }
        }

        private void cmbLockers_SelectedIndexChanged(object sender, EventArgs e){
            // Also fires for the first selection made in code when the page appears.
            this.FindFolders();
        }

        private async void FolderContentPage_Appearing(object sender, EventArgs e){
            try{
                if(HasInitializationCompleted == true){
                    var AssignedLockers = await (new stdLockers()).GetLockers(StaticItems.AppWideItems.GetAuthMdl());
                    this.cmbLockers.ItemsSource = AssignedLockers;
                    // Cleared only after the lockers load, so a failed load is tried again on the
                    // next appearance.
                    HasInitializationCompleted = false;

                    if(AssignedLockers.Count > 0){
                        // This selection triggers the first folder fetch. With no lockers, no
                        // fetch runs.
                        this.cmbLockers.SelectedItem = AssignedLockers[0];
                    }
                }
            }catch(Exception ex){
                await DisplayAlert("FX", ex.Message, "Ok");
            }
        }
    }
}

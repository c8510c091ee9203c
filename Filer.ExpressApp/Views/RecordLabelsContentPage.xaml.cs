using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Filer.ExpressApp.ViewModels;
using FenleNix.Platform;
using FenleNix.Platform.Models;

namespace Filer.ExpressApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecordLabelsContentPage : ContentPage
    {
        private bool IsFirstLoad { get; set; }

        public RecordLabelsContentPage()
        {
            //load xaml
            InitializeComponent();

            //define 
            IsFirstLoad = true;

            //events
            this.Appearing += DocumentInfoPage_Appearing;
        }

        void DocumentInfoPage_Appearing(object sender, EventArgs e)
        {
            // Loads only on first appearance, so returning to this page does not refetch from the
            // server.
            if (IsFirstLoad == true)
            {
                LoadRecordInfo();
                IsFirstLoad = false;
            }
        }

        /// <summary>
        /// Must be set before the page first appears, since the load on appearing reads it.
        /// </summary>
        public RecordModel RecordMdl { get; set; }

        public void LoadRecordInfo(RecordModel RecordMdl)
        {
            this.RecordMdl = RecordMdl;

            //set the name label
            lblDocName.Text = string.Format("Document: {0}", RecordMdl.Name);

            //load
            LoadRecordInfo();
        }

        private async void LoadRecordInfo()
        {
            try
            {
                // Clears the previous rows so stale details are not shown while the new load runs.
                lstResults.ItemsSource = null;

                //defs
                stdCategories stdC = new stdCategories();
                stdRecords stdD = new stdRecords();

                //loading
                loadingItems.IsRunning = true;
                loadingItems.IsVisible = true;
                // Dims the content behind the spinner while requests are in flight.
                grdMainContent.Opacity = 0.10;

                //call
                var CatsListTask = stdC.GetCategories(StaticItems.AppWideItems.GetAuthMdl(), RecordMdl.LockerID);
                var RecLabelsTask = stdD.GetDocumentLabels(StaticItems.AppWideItems.GetAuthMdl(), RecordMdl.LockerID, RecordMdl.FolderID, RecordMdl.DocumentID);

                // Both requests run concurrently; if either fails, the awaited task throws and the
                // catch block shows the message.
                await Task.WhenAll(new List<Task>()
                {
                    CatsListTask,
                    RecLabelsTask
                }.ToArray());

                //parse
                List<CategoryModel> CatsList = CatsListTask.Result;
                List<RecordLabelModel> RecLabelsList = RecLabelsTask.Result;

                //get cat
                string CatName = "";
                // If no category matches the record's CategoryID, the Category row is left out,
                // not shown blank.
                var CatMdl = CatsList.FirstOrDefault(i => i.CategoryID == RecordMdl.CategoryID);
                if (CatMdl != null)
                {
                    CatName = CatMdl.Name;
                }

                //parse objs
                List<UniversalViewModel> UUList = new List<UniversalViewModel>();
                UUList.Add(new UniversalViewModel() { UniversalV = "Name", UniversalV2 = RecordMdl.Name });
                if (string.IsNullOrWhiteSpace(CatName) == false)
                {
                    UUList.Add(new UniversalViewModel() { UniversalV = "Category", UniversalV2 = CatName });
                }
                UUList.Add(GetUVItem("Security", RecordMdl.SecurityName));
                UUList.Add(GetUVItem("Created By", RecordMdl.CreatedByName));
                UUList.Add(GetUVItem("Created On", RecordMdl.CreatedOn.ToString("yyyy-MM-dd")));
                UUList.Add(GetUVItem("Edited By", RecordMdl.ModifiedByName));
                UUList.Add(GetUVItem("Edited On", RecordMdl.ModifiedOn.ToString("yyyy-MM-dd")));
                // Shown as a raw byte count, e.g. 2048 rather than 2 KB.
                UUList.Add(GetUVItem("Size", RecordMdl.SizeBytes.ToString()));
                UUList.Add(GetUVItem("Type", RecordMdl.DocExtension));
                // Each permission flag becomes "Yes" only when true; false gives "No".
                UUList.Add(GetUVItem("Can View", (RecordMdl.AllowView == true) ? "Yes" : "No"));
                UUList.Add(GetUVItem("Can Create", (RecordMdl.AllowCreate == true) ? "Yes" : "No"));
                UUList.Add(GetUVItem("Can Edit", (RecordMdl.AllowEdit == true) ? "Yes" : "No"));
                UUList.Add(GetUVItem("Can Delete", (RecordMdl.AllowDelete == true) ? "Yes" : "No"));

                //space
                UUList.Add(GetUVItem("", ""));

                UUList.Add(GetUVItem("", "Document Labels"));

                //space
                UUList.Add(GetUVItem("", ""));

                //loop
                foreach (var RLItem in RecLabelsList)
                {
                    // Labels appear in the order the server returned them; an empty list leaves
                    // just the heading.
                    UUList.Add(GetUVItem(RLItem.Name, RLItem.LabelValue));
                }

                //add
                lstResults.ItemsSource = UUList;
            }
            catch (Exception ex)
            {
                // Restores the page before the alert, so the spinner is not left running behind
                // the dialog while it awaits.
                loadingItems.IsVisible = false;
                loadingItems.IsRunning = false;
                grdMainContent.Opacity = 1;
                //error
                await DisplayAlert("FX", ex.Message, "Ok");
            }
            finally
            {
                loadingItems.IsVisible = false;
                loadingItems.IsRunning = false;
                grdMainContent.Opacity = 1;
            }
        }

        /// <summary>
        /// Builds one two-column row: caption on the left, value on the right.
        /// </summary>
        private UniversalViewModel GetUVItem(string Val, string Val2)
        {
            UniversalViewModel model = new UniversalViewModel();
            model.UniversalV = Val;
            model.UniversalV2 = Val2;
            return model;
        }
    }
}

/*
 * Shows a read-only list of caption and value rows for one record. The record's properties come
 * first, then a "Document Labels" heading, then one row per label. The caller hands over the
 * record through the public LoadRecordInfo overload. The first Appearing event also triggers a
 * load, so the record must be set before the page is shown. Categories and labels are fetched in
 * parallel, and a spinner stays up until both are back. Any failure is shown in an alert instead
 * of being thrown.
 */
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
        /// <summary>
        /// Starts true and is cleared after the first load, so later appearances keep the existing
        /// list.
        /// </summary>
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
            if (IsFirstLoad == true)
            {
                LoadRecordInfo();
                IsFirstLoad = false;
            }
        }

        public RecordModel RecordMdl { get; set; }

        /// <summary>
        /// Sets the record and the header label, then starts a load at once; a first appearance
        /// after this loads a second time.
        /// </summary>
        public void LoadRecordInfo(RecordModel RecordMdl)
        {
            this.RecordMdl = RecordMdl;

            //set the name label
            lblDocName.Text = string.Format("Document: {0}", RecordMdl.Name);

            //load
            LoadRecordInfo();
        }

        /// <summary>
        /// It is async void, so callers cannot await it; every exception, including one from a null
        /// RecordMdl, is caught below.
        /// </summary>
        private async void LoadRecordInfo()
        {
            try
            {
                // The list is cleared first so rows from an earlier load are not shown while
                // waiting.
                lstResults.ItemsSource = null;

                //defs
                stdCategories stdCategories = new stdCategories();
                stdRecords stdRecords = new stdRecords();

                //loading
                loadingItems.IsRunning = true;
                loadingItems.IsVisible = true;
                grdMainContent.Opacity = 0.10;

                //call
                var CatsListTask = stdCategories.GetCategories(StaticItems.AppWideItems.GetAuthMdl(), RecordMdl.LockerID);
                // Both requests start before either is awaited, so they run at the same time.
                var RecLabelsTask = stdRecords.GetDocumentLabels(StaticItems.AppWideItems.GetAuthMdl(), RecordMdl.LockerID, RecordMdl.FolderID, RecordMdl.DocumentID);

                // If either task faults, WhenAll throws and control goes to the catch block.
                await Task.WhenAll(CatsListTask, RecLabelsTask);

                //parse
                List<CategoryModel> CatsList = CatsListTask.Result;
                // Reading Result here does not block, because both tasks have already finished.
                List<RecordLabelModel> RecLabelsList = RecLabelsTask.Result;

                //get cat
                string CatName = "";
                // If no category matches, CatName stays empty and the Category row below is
                // skipped.
                var CatMdl = CatsList.FirstOrDefault(i => i.CategoryID == RecordMdl.CategoryID);
                if (CatMdl != null)
                {
                    CatName = CatMdl.Name;
                }

                //parse objs
                List<UniversalViewModel> UVList = new List<UniversalViewModel>();
                UVList.Add(new UniversalViewModel() { UniversalV = "Name", UniversalV2 = RecordMdl.Name });
                if (string.IsNullOrWhiteSpace(CatName) == false)
                {
                    UVList.Add(new UniversalViewModel() { UniversalV = "Category", UniversalV2 = CatName });
                }
                UVList.Add(GetUVItem("Security", RecordMdl.SecurityName));
                UVList.Add(GetUVItem("Created By", RecordMdl.CreatedByName));
                UVList.Add(GetUVItem("Created On", RecordMdl.CreatedOn.ToString("yyyy-MM-dd")));
                UVList.Add(GetUVItem("Edited By", RecordMdl.ModifiedByName));
                UVList.Add(GetUVItem("Edited On", RecordMdl.ModifiedOn.ToString("yyyy-MM-dd")));
                // This is the raw byte count with no unit or scaling.
                UVList.Add(GetUVItem("Size", RecordMdl.SizeBytes.ToString()));
                UVList.Add(GetUVItem("Type", RecordMdl.DocExtension));
                UVList.Add(GetUVItem("Can View", (RecordMdl.AllowView == true) ? "Yes" : "No"));
                UVList.Add(GetUVItem("Can Create", (RecordMdl.AllowCreate == true) ? "Yes" : "No"));
                UVList.Add(GetUVItem("Can Edit", (RecordMdl.AllowEdit == true) ? "Yes" : "No"));
                UVList.Add(GetUVItem("Can Delete", (RecordMdl.AllowDelete == true) ? "Yes" : "No"));

                //space
                UVList.Add(GetUVItem("", ""));

                // Blank rows on each side set off this heading; its caption is empty, so the text
                // shows in the value column.
                UVList.Add(GetUVItem("", "Document Labels"));

                //space
                UVList.Add(GetUVItem("", ""));

                //loop
                foreach (var RecLabel in RecLabelsList)
                {
                    // One row per label, in the order the service returned them.
                    UVList.Add(GetUVItem(RecLabel.Name, RecLabel.LabelValue));
                }

                //add
                lstResults.ItemsSource = UVList;
            }
            catch (Exception ex)
            {
                // The spinner is hidden before the alert is awaited, so it is not left spinning
                // behind the message; finally then repeats the reset.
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

        private UniversalViewModel GetUVItem(string Caption, string Value)
        {
            UniversalViewModel model = new UniversalViewModel();
            model.UniversalV = Caption;
            model.UniversalV2 = Value;
            return model;
        }
    }
}

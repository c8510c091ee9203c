/*
 * Lists the records of one folder that match a search text and lets the user select, inspect or
 * open them. FindTheRecords fills the bound DocumentCollection, and the first Appearing event
 * starts one search and subscribes to the "RequestingViewRecordLabels" message. A row tap, an
 * image tap and that message each go through ActivateRecord to mark one record as selected. On
 * non-phone idioms they then show its labels, either by reloading a RecordLabelsContentPage
 * already on top of the details navigation page or by setting a new one. FolderMdl must be set
 * before the page appears, because every search reads its locker and folder IDs.
 */
using FenleNix.Platform;
using Filer.ExpressApp.StaticItems;
using Filer.ExpressApp.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Filer.ExpressApp.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RecordsContentPage : ContentPage
	{
		/// <summary>
		/// Bound list that search results go into; records in it are matched by the pair FolderID
		/// and DocumentID, not by reference.
		/// </summary>
		public ObservableCollection<RecordViewModel> DocumentCollection { get; set; } = new ObservableCollection<RecordViewModel>();

		public RecordsContentPage()
		{
			InitializeComponent();
			// Set here and cleared on the first Appearing, so the search and the message
			// subscription run once rather than on every reappearance.
			HasContentPageInitialized = true;

			// The menu item only offers logout; on confirm it logs out with the current auth model
			// and then restarts navigation through FXNavigationInterface.Begin.
			ToolbarItems.Add(new ToolbarItem("Menu", "menubars.png", async () =>
			{
				bool ConfirmLogout = await DisplayAlert("FX", "Logout", "Logout", "Cancel");
				if (ConfirmLogout == true)
				{
					await new stdUsers().Logout(AppWideItems.GetAuthMdl());
					FXNavigationInterface.Begin();
				}
			}));
		}

		private async void lstRecords_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			try
			{
				RecordViewModel RecordMdl = e.Item as RecordViewModel;

				await ActivateRecord(RecordMdl, false);

				// Phones get no details update; on larger idioms a labels page already showing is
				// reloaded in place instead of a new one being set.
				if (Device.Idiom != TargetIdiom.Phone && (AppWideItems.TopLockerDetailsNavPgStaticRef != null) && (AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage != null) && AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage.GetType() == typeof(RecordLabelsContentPage) )
				{
					(AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage as RecordLabelsContentPage).LoadRecordInfo(RecordMdl);
				}
				else if (Device.Idiom != TargetIdiom.Phone)
				{
					FXNavigationInterface.SetLockerDetailsPage(new RecordLabelsContentPage { RecordMdl = RecordMdl });
				}
			}
			catch (Exception ex)
			{
				await DisplayAlert("FX", ex.Message, "Ok");
			}
		}

		/// <summary>
		/// Walks the whole collection, marking a match on both FolderID and DocumentID as selected
		/// and every other record as unselected, and optionally sets the list's selection; any
		/// exception is swallowed so callers carry on.
		/// </summary>
		private async Task ActivateRecord(RecordViewModel SelectedDocument, bool SetSelectedItemOnListView)
		{
			try
			{
				// With no collection it waits half a second and returns without touching any
				// selection.
				if (DocumentCollection == null)
				{
					await Task.Delay(500);
					return;
				}

				foreach (RecordViewModel DocMdl in DocumentCollection)
				{
					if (DocMdl.FolderID == SelectedDocument.FolderID && DocMdl.DocumentID == SelectedDocument.DocumentID)
					{
						SelectedDocument.SetAsSelected();
						if (SetSelectedItemOnListView == true)
						{
							lstDocuments.SelectedItem = SelectedDocument;
						}
					}
					else
					{
						DocMdl.SetAsUnselected();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void btnDoTheSearch_Clicked(object sender, EventArgs e)
		{
			FindTheRecords();
		}

		private async void FindTheRecords()
		{
			try
			{
				loadingItems.IsRunning = true;
				loadingItems.IsVisible = true;
				grdMainContent.Opacity = 0.1;

				// Null, empty or whitespace text becomes an empty string, so the Trim below never
				// runs on null and the request carries an empty filter.
				if (string.IsNullOrWhiteSpace(txtDocumentSearch.Text) == true)
				{
					txtDocumentSearch.Text = "";
				}

				// Cleared before the request, so a failed search leaves the list empty rather than
				// stale; only the latest of overlapping searches fills it.
				var ThisFetch = ++LatestFetch;
				DocumentCollection.Clear();

				// Requests the folder's non-deleted documents sorted by creation date ascending.
				var recordCollection = await new stdRecords().GetDocuments(AppWideItems.GetAuthMdl(), FolderMdl.LockerID, FolderMdl.FolderID, txtDocumentSearch.Text.Trim(), stdRecords.SortRecordOn.CratedOn_Ascending, stdRecords.ShowDeletedDocuments.NotDeleted, 0, 0);
				// Example: if a second search starts while this one waits, LatestFetch becomes 2
				// while ThisFetch stays 1, so this result is dropped.
				if (ThisFetch != LatestFetch) return;

				foreach (var recordMdl in recordCollection)
				{
					// Each model becomes a view model through a JSON round trip, which carries
					// over the properties whose names match.
					RecordViewModel recordViewMdl = JsonConvert.DeserializeObject<RecordViewModel> ( JsonConvert.SerializeObject(recordMdl) );
					DocumentCollection.Add(recordViewMdl);
				}
			}
			catch (Exception ex)
			{
				await DisplayAlert("FX", ex.Message, "Ok");
			}
			finally
			{
				// Runs on success, on failure and on a dropped result, so the spinner is hidden
				// and the grid restored in each case.
				loadingItems.IsVisible = false;
				loadingItems.IsRunning = false;
				grdMainContent.Opacity = 1;
			}
		}

		private void RecordsContentPage_Appearing(object sender, EventArgs e)
		{
			try
			{
				if (HasContentPageInitialized == true)
				{
					FindTheRecords();

					HasContentPageInitialized = false;
					// Registered once with this page as subscriber; the sent record is also
					// selected in the list, then its labels are shown as for a row tap.
					MessagingCenter.Subscribe<RecordViewModel>(this, "RequestingViewRecordLabels", async (messageSender) =>
					{
						RecordViewModel DocumentVMdl = messageSender as RecordViewModel;
						await ActivateRecord(DocumentVMdl, true);

						if (Device.Idiom != TargetIdiom.Phone && (AppWideItems.TopLockerDetailsNavPgStaticRef != null) && (AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage != null) && AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage.GetType() == typeof(RecordLabelsContentPage))
						{
							(AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage as RecordLabelsContentPage).LoadRecordInfo(DocumentVMdl);
						}
						else if (Device.Idiom != TargetIdiom.Phone)
						{
							FXNavigationInterface.SetLockerDetailsPage(new RecordLabelsContentPage { RecordMdl = DocumentVMdl });
						}
					});
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		private bool HasContentPageInitialized { get; set; }
		private int LatestFetch;

		public FenleNix.Platform.Models.FolderModel FolderMdl { get; set; }

		private async void ImageBtnRecordITapped(object sender, EventArgs e)
		{
			try
			{
				// The sender must be an Image whose BindingContext is the row's record view model.
				RecordViewModel DocumentVMdl = (sender as Image).BindingContext as RecordViewModel;
				await ActivateRecord(DocumentVMdl, true);

				// Close or a dismissed sheet matches neither branch and does nothing more.
				string action = await DisplayActionSheet("Activity", "Close", null, "Information", "Open Document");
				if (action == "Information")
				{
					ShowDocumentInfo(DocumentVMdl);
				}
				else if (action == "Open Document")
				{
					SaveRecordAndAttemptToOpen(DocumentVMdl);
				}

				return;
			}
			catch (Exception ex)
			{
				await DisplayAlert("FX", ex.Message, "Ok");
			}
		}

		private void ShowDocumentInfo(RecordViewModel DocumentVMdl)
		{
			try
			{
				// The fallback branch has no idiom check, so it sets a new labels page on phones
				// as well.
				if (Device.Idiom != TargetIdiom.Phone && (AppWideItems.TopLockerDetailsNavPgStaticRef != null) && (AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage != null) && AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage.GetType() == typeof(RecordLabelsContentPage))
				{
					(AppWideItems.TopLockerDetailsNavPgStaticRef.CurrentPage as RecordLabelsContentPage).LoadRecordInfo(DocumentVMdl);
				}
				else
				{
					FXNavigationInterface.SetLockerDetailsPage(new RecordLabelsContentPage { RecordMdl = DocumentVMdl });
				}
			}
			catch (Exception ex)
			{
				DisplayAlert("FX", ex.Message, "Ok");
			}
		}

		public async void SaveRecordAndAttemptToOpen(FenleNix.Platform.Models.RecordModel RecordMdl)
		{
			try
			{
				loadingItems.IsRunning = true;
				loadingItems.IsVisible = true;
				grdMainContent.Opacity = 0.1;

				IsVisible = true;

				stdRecords stdRecords = new stdRecords();

				// Joins the record name and its extension without dots, e.g. "report" with ".pdf"
				// gives "report.pdf".
				string DocumentNameToSaveAs = string.Format("{0}.{1}", RecordMdl.Name, RecordMdl.DocExtension.Replace(".", "").Trim());

				Action<long, long> DownloadProgress = (received, total) =>
				{
					// Percent of bytes received, e.g. 512 of 2048 gives 25.
					int ProgressInPercent = (int)((double)received / total * 100);

					if (ProgressInPercent != 0)
					{
						Device.BeginInvokeOnMainThread(() =>
						{
						});
					}
				};

				var RecordStream = await stdRecords.GetDocumentFileWithProgress(AppWideItems.GetAuthMdl(), RecordMdl.LockerID, RecordMdl.DocumentID, DownloadProgress, System.Threading.CancellationToken.None);
				// A null, unreadable or empty stream counts as failure and is reported through the
				// same alert as other errors.
				bool IsRecordLoadSuccessful = (RecordStream != null && RecordStream.CanRead && RecordStream.Length >0);
				if (IsRecordLoadSuccessful == true)
				{
					// Saving is handed to the platform's device-access service, which is asked to
					// open the file once it is saved.
					DependencyService.Get<Common.InterfaceForDeviceAccess>().SaveStreamToDeviceStorage(RecordStream, RecordMdl, DoOpenAfterSaved: true);
				}
				else
				{
					throw new Exception("Unable to get document.");
				}
			}
			catch (Exception ex)
			{
				await DisplayAlert("FX", ex.Message, "Ok");
			}
			finally
			{
				loadingItems.IsVisible = false;
				loadingItems.IsRunning = false;
				grdMainContent.Opacity = 1;
			}
		}
	}
}

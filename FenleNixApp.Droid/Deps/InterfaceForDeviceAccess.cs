/*
 * Saves an incoming stream as a temporary file and can then hand that file to another app for
 * viewing. The class is registered with the Xamarin.Forms DependencyService, so shared code can
 * resolve it through its base interface. SaveStreamToDeviceStorage builds the path, rewinds and
 * copies the stream, and calls Try2Open only when the caller asks for it and the file exists.
 * Try2Open maps the extension to a MIME type, wraps the file in a FileProvider content URI and
 * starts a view intent. Both methods catch every exception and show its message as an alert
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

using Android.Provider;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.App;
using Android.Widget;
using Java.Security;
using Android.Content.PM;
using Filer.ExpressApp.Common;
using FenleNix.Platform.Models;
using Java.IO;
using File = Java.IO.File;

[assembly: Xamarin.Forms.Dependency(typeof(FenleNixApp.Droid.Deps.InterfaceForDeviceAccess))]

namespace FenleNixApp.Droid.Deps
{
    public class InterfaceForDeviceAccess : Filer.ExpressApp.Common.InterfaceForDeviceAccess
    {
        public void SaveStreamToDeviceStorage(Stream fileStream, RecordModel RecordMdl, bool DoOpenAfterSaved)
        {
            // Create path to where we intend to save the file
            try
            {
                // Build PATH to Folder/File
                clsReusableItems ReusableItems = new clsReusableItems();
                // The path is built from the record's name and document extension.
                string Path2File = ReusableItems.BuildPath2TemporaryFile(RecordMdl.Name, RecordMdl.DocExtension);

                // Make sure that this new name and path is Not a File which is presently in use
                if (System.IO.File.Exists(Path2File))
                {
                    // When that path already exists, a second builder called with an extra
                    // argument of 1 supplies the path instead. This result is not checked again,
                    // and File.Create would overwrite any existing file at it.
                    Path2File = ReusableItems.BuildPath2TemporaryFileMakeUnique(RecordMdl.Name, RecordMdl.DocExtension, 1);
                }

                // Just to Make Sure that we do not have the FileStream pointing to an empty area
                if (fileStream.CanSeek) fileStream.Seek(0, SeekOrigin.Begin);

                // Create the actual File
                using (System.IO.FileStream fs = System.IO.File.Create(Path2File))
                {
                    fileStream.CopyTo(fs);
                }

                // Should we Display
                if (DoOpenAfterSaved)
                    if (System.IO.File.Exists(Path2File) == true) Try2Open(Path2File);
            }
            catch (Exception ex)
            {
                // Handle exceptions
                clsReusableItems.DisplayAlert(ex.Message);
            }
        }

        /// <summary>
        /// Opens the saved file in an app that handles its type. For example, "Report.PDF" becomes
        /// ".pdf" after ToLower and Trim, so it is sent as application/pdf.
        /// </summary>
        private void Try2Open(String FullPath2File)
        {
            try
            {
                File file = new File(FullPath2File);
                file.SetReadable(true);

                string MimeType = "";
                switch (Path.GetExtension(FullPath2File).ToLower().Trim())
                {
                    case ".txt":
                        MimeType = "text/plain";
                        break;
                    case ".doc":
                        MimeType = "application/msword";
                        break;
                    case ".docx":
                        MimeType = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
                        break;
                    case ".pdf":
                        MimeType = "application/pdf";
                        break;
                    case ".xls":
                        MimeType = "application/vnd.ms-excel";
                        break;
                    case ".xlsx":
                        MimeType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                        break;
                    case ".jpg":
                    case ".jpeg":
                        MimeType = "image/jpeg";
                        break;
                    case ".png":
                        MimeType = "image/png";
                        break;
                    default:
                        // Any extension not listed gets the wildcard type, which leaves Android to
                        // offer whatever handlers accept it.
                        MimeType = "*/*";
                        break;
                }

                // Get URI and MIME type of file
                Android.Net.Uri uri = Android.Support.V4.Content.FileProvider.GetUriForFile(Android.App.Application.Context, "com.companyname.FenleNixApp.fileprovider", file);

                // Create Intent to VIEW file
                Android.Content.Intent intent = new Intent(Android.Content.Intent.ActionView);
                intent.SetDataAndType(uri, MimeType);
                // GrantReadUriPermission lets the receiving app read the content URI. NewTask is
                // needed because the intent is started from the application context rather than
                // from an activity.
                intent.SetFlags(ActivityFlags.GrantReadUriPermission | ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);

                // Start the intent
                Android.App.Application.Context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                clsReusableItems.DisplayAlert(ex.Message);
            }
        }
    }
}

/*
 * Builds file paths under the app's external "fxfiles" folder and shows toast messages. The plain
 * builder replaces invalid file-name characters and strips dots from the extension. The unique
 * variant calls it repeatedly with a numeric suffix until no file exists at the path. It falls
 * back to a GUID name when the counter runs too high or an exception occurs.
 */
using System;
using System.IO;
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



namespace FenleNixApp.Droid
{
    //This is Android Version
    public class clsReusableItems
    {

        //###################################################################

        public string BuildPath2TemporaryFile(string NameOfFile, string Extension)
        {
            string strFname = NameOfFile;
            //replace all the invalid characters to underscore
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                // Each invalid file-name character becomes an underscore, so "a/b" with extension
                // ".txt" yields "a_b.txt".
                strFname = strFname.Replace(c, '_');
            }

            string folderPath = Android.App.Application.Context.GetExternalFilesDir("fxfiles").Path;

            //remove the . in the extension

            return System.IO.Path.Combine(folderPath, string.Format("{0}.{1}", strFname, Extension.Replace(".", "")));
        }

        //--------------------------------------------------------------
        public static void DisplayAlert(string AlertMsg)
        {
            // Uses the application context, so no activity reference is needed to show the
            // message.
            Android.Widget.Toast.MakeText(Android.App.Application.Context, AlertMsg, ToastLength.Long).Show();
        }

        //--------------------------------------------------------------
        public string BuildPath2TemporaryFileMakeUnique(string NameOfFile, string Extension, int NumCount)
        {

            try
            {
                string strFname = BuildPath2TemporaryFile(NameOfFile, Extension);

                do
                {
                    // A suffix is always added, even on the first pass: "log", ".txt", 1 gives
                    // "log_1.txt", then "log_2.txt" if that file exists.
                    strFname = BuildPath2TemporaryFile(string.Format("{0}_{1}", NameOfFile, NumCount), Extension);

                    NumCount++;


                    // Once the counter passes 309, a GUID-suffixed name is returned without
                    // checking whether it exists.
                    if (NumCount > 309)
                    {
                        strFname = BuildPath2TemporaryFile(string.Format("{0}_{1}", NameOfFile, Guid.NewGuid()), Extension);
                        break;
                    }


                    //NumCount > 309 is to prevent an infinite loop
                } while (File.Exists(strFname));

                return strFname;
            }
            catch (Exception)
            {
                // On any exception, the path is named by a new GUID alone, without an existence
                // check.
                return BuildPath2TemporaryFile(Guid.NewGuid().ToString(), Extension);
            }
        }

    }
}

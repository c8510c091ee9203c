/*
 * Holds static state read and written across the app: the service address, the signed-in
 * authorization, references to the top navigation pages, an accent colour and the known file
 * extensions, plus helpers for building a connection model and deep-copying models.
 */
using System.Collections.Generic;

using Filer.ExpressApp.Views;

using Newtonsoft.Json;
using FenleNix.Platform.Models;
using FenleNix.Platform.Models.Common;
using Filer.ExpressApp.Common;

using Xamarin.Forms;

namespace Filer.ExpressApp.StaticItems
{
    public class AppWideItems
    {
        public const string AppName = "FX";
        public static string FXServiceURL = "https://cloud.docvault.example/FXService";
        public static AuthorizationModel AuthenticationMdl = null;
        public static LoginContentPage LoginPgStaticRef;
        public static NavigationPage TopLockerNavPgStaticRef;
        public static NavigationPage TopLockerDetailsNavPgStaticRef;
        public static MasterDetailPage TopMasterDetailLockerPgStaticRef;
        public static string MainBrushAccentColor = "#3795d2";

        public static List<string> AvaliableExtList = new List<string>(new[] { "3gp", "ai", "aiff", "app", "asp", "avi", "bmp", "c", "cpp", "css", "csv", "dat", "dmg", "doc", "docx", "dot", "dotx", "dwg", "dxf", "eps", "exe", "flv", "gif", "h", "htm", "html", "ics", "iso", "java", "jpg", "key", "m4v", "mid", "mov", "mp3", "mp4", "mpg", "msg", "numbers", "odp", "ods", "odt", "ots", "ott", "pages", "pdf", "php", "png", "pps", "ppt", "psd", "py", "qt", "rar", "rb", "rtf", "sac", "sql", "tga", "tgz", "tif", "tiff", "txt", "wav", "xls", "xlsx", "xml", "yml", "zip" });

        /// <summary>
        /// Reads AuthenticationMdl.Signature directly, so calling this before AuthenticationMdl is
        /// set throws NullReferenceException.
        /// </summary>
        public static FXServerConnMdl GetAuthMdl() 
            => new FXServerConnMdl(FXServiceURL, AuthenticationMdl.Signature);

        /// <summary>
        /// Round-trips the model through JSON so the caller's variable ends up pointing at a new,
        /// detached object; only what Json.NET serializes survives the copy.
        /// </summary>
        public static void GetCopyOfModel<T>(ref T TheModel)
        {
            TheModel = JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(TheModel));
        }
    }
}

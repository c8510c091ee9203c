/*
 * Drives the app end to end through scripted runs: each Device.Run call takes a script of taps,
 * typed text, picks and row or icon selections, and returns a screen transcript that the facts
 * search for headings, list rows, alerts and launched intents. Runs within one fact share a data
 * folder, so settings and files saved by one run are seen by the next, which several facts rely on
 * to skip signing in again.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FenleNix.Platform;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FenleNix.Tests
{
    /// <summary>
    /// The app's jobs (A1-A10): FenleNixApp.Droid's activities and Filer.ExpressApp's pages on the
    /// device stand-in, against the FX stand-in.
    /// </summary>
    public class AppTests : FxServerTest
    {
        /// <summary>
        /// xUnit builds a new class instance for each fact, so every fact gets its own data folder
        /// and no settings carry over between facts.
        /// </summary>
        readonly string data = Device.NewDataDir();

        /// <summary>
        /// Opens server settings, enters and saves the URL, then signs in; the defaults are the
        /// credentials the good-path facts expect.
        /// </summary>
        string SignInScript(string user = "jsmith", string password = "filer123") =>
            $"tap settingsgray.png\ntype txtFXServerURL {Url}\ntap Save\ntype txtUserName {user}\ntype txtPasword {password}\ntap Login\n";

        JObject Settings() => JObject.Parse(File.ReadAllText(Path.Combine(data, "settings.json")));

        [Fact]
        public void A1_Start_LoginShows()
        {
            // An empty script leaves the first screen untouched: the login page with its default
            // account ID.
            string screen = Device.Run(data, "");
            Assert.StartsWith("== Login ==", screen);
            Assert.Contains("entry txtAccountID: \"demo\"", screen);
            Assert.Contains("button btnAuthenticateUser: Login", screen);
        }

        [Fact]
        public void A2_ServerSettings_UsedNowAndAfterRestart()
        {
            string first = Device.Run(data, SignInScript());
            Assert.Contains("label: FX Server URL", first.After("tap settingsgray.png"));
            Assert.Contains("== Login ==", first.After("tap Save"));
            Assert.Contains("== File Cabinets > Folders ==", first.After("tap Login"));
            Assert.Equal(Url, (string)Settings()["FXServiceURL"]);

            // This run never sets the URL again: the settings page shows the saved one, and a
            // different user signs in with it.
            string again = Device.Run(data, "tap settingsgray.png\nback\ntype txtUserName bjones\ntype txtPasword filer456\ntap Login\n");
            Assert.Contains($"entry txtFXServerURL: \"{Url}\"", again.After("tap settingsgray.png"));
            Assert.Contains("== File Cabinets > Folders ==", again.After("tap Login"));
        }

        [Fact]
        public void A3_SignIn_RightWrongAndRemembered()
        {
            // A failed sign-in still stores a device ID with the FXGo- prefix.
            string wrong = Device.Run(data, SignInScript("jsmith", "bad"));
            Assert.Contains("ALERT FX: The user name, password or account ID is not valid. [Ok]", wrong.After("tap Login"));
            string deviceId = (string)Settings()["DeviceID"];
            Assert.StartsWith("FXGo-", deviceId);

            // Only the password is typed here: the user name kept from the failed run appears on
            // the login page, sign-in succeeds, the device ID stays the same and the password is
            // now saved under txtPasword.
            string right = Device.Run(data, "type txtPasword filer123\ntap Login\n");
            Assert.StartsWith("== Login ==\n", right.Replace("\r", ""));
            Assert.Contains("entry txtUserName: \"jsmith\"", right);
            Assert.Contains("picker cmbLockers: *Clients* | Projects | Human Resources", right.After("tap Login"));
            Assert.Equal(deviceId, (string)Settings()["DeviceID"]);
            Assert.Equal("filer123", (string)Settings()["txtPasword"]);
        }

        [Fact]
        public void A4_CabinetsAndFolderSearch()
        {
            // Searching acme narrows the first cabinet to 2 folders, an empty search shows all 4,
            // picking index 1 switches to Projects, and tapping a row opens that folder's
            // documents.
            string run = Device.Run(data, SignInScript() + "type txtFolderSearch acme\ntap Search\ntype txtFolderSearch\ntap Search\npick cmbLockers 1\nrow lstFolders 0\n");
            Assert.Contains("0: [foldergray.png] | Acme Corporation | [informationgray.png]", run.After("tap Login"));
            Assert.Contains("list lstFolders: 2 rows", run.After("type txtFolderSearch"));
            Assert.Contains("list lstFolders: 4 rows", run.After("tap Search"));
            string projects = run.After("pick cmbLockers 1");
            Assert.Contains("*Projects*", projects);
            Assert.Contains("0: [foldergray.png] | Bridge Repair", projects);
            Assert.Contains("== File Cabinets > Documents ==", run.After("row lstFolders 0"));
            Assert.Contains("Plan A", run.After("row lstFolders 0"));
        }

        [Fact]
        public void A5_FolderInfo()
        {
            string info = Device.Run(data, SignInScript() + "icon lstFolders 2\n").After("icon lstFolders 2");
            Assert.Contains("== File Cabinets > Folder Info ==", info);
            Assert.Contains("0: Client Name | Brightside Bakery", info);
            Assert.Contains("1: Account No | 1003", info);
            Assert.Contains("3: Balance | 220.75", info);
        }

        [Fact]
        public void A6_Documents_IconsAndSearch()
        {
            // The folder lists 5 documents and leaves one title out; searching notes then leaves a
            // single row.
            string run = Device.Run(data, SignInScript() + "row lstFolders 0\ntype txtDocumentSearch notes\ntap Search\n");
            string list = run.After("row lstFolders 0");
            Assert.Contains("list lstDocuments: 5 rows", list);
            Assert.Contains("[pdfgray.png] | Service Agreement", list);
            Assert.Contains("[txtgray.png] | Meeting notes", list);
            Assert.Contains("[unknowngray.png] | Site survey", list);
            Assert.DoesNotContain("Old draft", list);
            // Carriage returns are stripped so the two-line expected text matches whatever line
            // endings the transcript uses.
            Assert.Contains("list lstDocuments: 1 rows\n    0: [txtgray.png] | Meeting notes", run.After("tap Search").Replace("\r", ""));
        }

        [Fact]
        public void A7_DocumentInfo()
        {
            // Tapping a document's icon offers actions, and choosing Information opens its label
            // list.
            string info = Device.Run(data, SignInScript() + "row lstFolders 0\nicon lstDocuments 0\nInformation\n").After("Information");
            Assert.Contains("== File Cabinets > Record Labels ==", info);
            foreach (var row in new[] { "Name | Service Agreement", "Category | Contracts", "Security | Public", "Created By | jsmith", "Created On | 2021-03-10",
                "Edited By | bjones", "Edited On | 2021-04-01", "Size | 146", "Type | pdf", "Can Edit | Yes", "Can Delete | Yes", "Signed By | J. Smith" })
                Assert.Contains(row, info);
        }

        [Fact]
        public async Task A8_OpenDocument_SavedUniqueAndViewed()
        {
            // Opening the same document twice saves it under its title, then with _1 added because
            // the first file still exists; each save goes to a VIEW intent through the file
            // provider, while row 4 ends in an alert.
            string run = Device.Run(data, SignInScript() + "row lstFolders 0\nicon lstDocuments 0\nOpen Document\nicon lstDocuments 0\nOpen Document\nicon lstDocuments 4\nOpen Document\n");
            string saved = Path.Combine(data, "files", "fxfiles", "Service Agreement.pdf");
            Assert.Contains($"INTENT android.intent.action.VIEW: content://com.companyname.FenleNixApp.fileprovider/fxfiles/Service Agreement.pdf (application/pdf) file {saved}", run);
            Assert.Contains("fxfiles/Service Agreement_1.pdf (application/pdf)", run);
            // The saved bytes must equal the document fetched straight from the server after a
            // fresh sign-in.
            var file = await new stdRecords().GetDocumentMemStream(await SignIn(), 1, 1);
            Assert.Equal(file.ToArray(), File.ReadAllBytes(saved));
            Assert.Contains("ALERT FX: Unable to get document. [Ok]", run.After("Open Document"));

            // A bare tap Login works because the URL and credentials were saved by the first run;
            // opening this document ends in an alert carrying the HTTP 400 error text.
            string failed = Device.Run(data, "tap Login\nrow lstFolders 2\nicon lstDocuments 1\nOpen Document\n").After("Open Document");
            Assert.Contains("ALERT FX: Response status code does not indicate success: 400 (Bad Request). [Ok]", failed);
        }

        [Fact]
        public void A9_SignOut()
        {
            // The Filter and Menu toolbar items raise the same logout prompt: Cancel keeps the
            // folders page, Logout returns to login, and after signing in again Filter logs out
            // the same way.
            string run = Device.Run(data, SignInScript() + "toolbar Filter\nCancel\nrow lstFolders 0\ntoolbar Menu\nLogout\ntap Login\ntoolbar Filter\nLogout\n");
            Assert.Contains("ALERT FX: Logout [Logout] [Cancel]", run.After("toolbar Filter"));
            Assert.Contains("== File Cabinets > Folders ==", run.After("Cancel"));
            Assert.Contains("ALERT FX: Logout [Logout] [Cancel]", run.After("toolbar Menu"));
            Assert.StartsWith("> Logout\n== Login ==", run.Substring(run.IndexOf("> Logout")).Replace("\r", ""));
            Assert.Contains("== File Cabinets > Folders ==", run.After("tap Login"));
            Assert.StartsWith("> Logout\n== Login ==", run.After("Logout").Replace("\r", ""));
        }

        [Fact]
        public void A10_Tablet_DetailPaneReloads()
        {
            // On a tablet, info loads into a detail pane beside the list, so the list heading
            // stays and the pane shows its own heading; the second folder tap and the later
            // document taps must replace what the pane showed before.
            string run = Device.Run(data, SignInScript() + "icon lstFolders 0\nicon lstFolders 2\nrow lstFolders 0\nrow lstDocuments 0\nrow lstDocuments 2\n", tablet: true);
            string folderInfo = run.After("icon lstFolders 2");
            Assert.Contains("== File Cabinets > Folders ==", folderInfo);
            Assert.Contains("== Folder Info ==", folderInfo);
            Assert.Contains("0: Client Name | Brightside Bakery", folderInfo);
            string documentInfo = run.After("row lstDocuments 2");
            Assert.Contains("== File Cabinets > Documents ==", documentInfo);
            Assert.Contains("== Record Labels ==", documentInfo);
            Assert.Contains("0: Name | Meeting notes", documentInfo);
            Assert.Contains("Topic | Kick-off", documentInfo);
        }
    }
}

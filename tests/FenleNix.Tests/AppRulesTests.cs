/*
 * Checks row-look and file-name rules directly on the view models and the path helper: icons and
 * colours as selection or activity changes, and how temporary file paths are cleaned and made
 * unique.
 */
using System.IO;
using Filer.ExpressApp.StaticItems;
using Filer.ExpressApp.ViewModels;
using FenleNixApp.Droid;
using Xamarin.Forms;
using Xunit;

namespace FenleNix.Tests
{
    /// <summary>
    /// The rules the app's jobs rest on: document icons, folder row looks, saved file names.
    /// </summary>
    public class AppRulesTests
    {
        [Fact]
        public void RecordViewModel_GetIcon_ByExtensionAndSelection()
        {
            // A leading space, a dot and capitals still give the pdf icons; selecting swaps gray
            // for black and sets the accent background, and unselecting restores both.
            var pdf = new RecordViewModel { DocExtension = " .PDF" };
            Assert.Equal("pdfgray.png", pdf.GetIcon);
            pdf.SetAsSelected();
            Assert.Equal("pdfblack.png", pdf.GetIcon);
            Assert.Equal("informationblack.png", pdf.DocInfoIcon);
            Assert.Equal(Color.FromHex(AppWideItems.MainBrushAccentColor), pdf.RowBackColor);
            pdf.SetAsUnselected();
            Assert.Equal("pdfgray.png", pdf.GetIcon);
            Assert.Equal(Color.Transparent, pdf.RowBackColor);

            // An extension with no known icon falls back to the unknown icons, which still follow
            // selection.
            var unknown = new RecordViewModel { DocExtension = "xyz" };
            Assert.Equal("unknowngray.png", unknown.GetIcon);
            unknown.SetAsSelected();
            Assert.Equal("unknownblack.png", unknown.GetIcon);
        }

        [Fact]
        public void FolderViewModel_ActiveAndInactiveLooks()
        {
            var folder = new FolderViewModel();
            Assert.Equal("foldergray.png", folder.FolderIcon);
            // A fore colour set before activation survives it, but going inactive resets it to
            // black.
            folder.RowForeColor = Color.Red;
            folder.SetAsTheActiveFolder();
            Assert.Equal("folderblack.png", folder.FolderIcon);
            Assert.Equal("informationblack.png", folder.FolderInfoIcon);
            Assert.Equal(Color.FromHex(AppWideItems.MainBrushAccentColor), folder.RowBackColor);
            Assert.Equal(Color.Red, folder.RowForeColor);
            folder.SetAsAnInActiveFolder();
            Assert.Equal("informationgray.png", folder.FolderInfoIcon);
            Assert.Equal(Color.Transparent, folder.RowBackColor);
            Assert.Equal(Color.Black, folder.RowForeColor);
        }

        [Fact]
        public void ClsReusableItems_FileNames()
        {
            var items = new clsReusableItems();
            // The slash in the name becomes an underscore and the dots inside the extension are
            // dropped, giving a_b.pdf inside an fxfiles folder.
            string path = items.BuildPath2TemporaryFile("a/b", ".p.df");
            Assert.Equal("a_b.pdf", Path.GetFileName(path));
            Assert.Equal("fxfiles", Path.GetFileName(Path.GetDirectoryName(path)));

            // A fresh name keeps files left by earlier runs from changing the result; with
            // name_1.txt already on disk, the call given 1 returns name_2.txt.
            string name = "report-" + System.Guid.NewGuid().ToString("N");
            File.WriteAllText(items.BuildPath2TemporaryFile(name + "_1", "txt"), "");
            Assert.Equal(name + "_2.txt", Path.GetFileName(items.BuildPath2TemporaryFileMakeUnique(name, "txt", 1)));
        }
    }
}

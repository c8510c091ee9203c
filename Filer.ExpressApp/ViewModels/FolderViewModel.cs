/*
 * Wraps a folder model for a Xamarin.Forms list row. It re-exposes selected base properties so
 * that each set raises PropertyChanged, and adds icon and color properties for the row. The
 * constructor applies gray icons and a transparent background. SetAsTheActiveFolder swaps in black
 * icons and the accent background, and SetAsAnInActiveFolder restores every default. Because the
 * re-exposed properties use new rather than override, notifications fire only when they are set
 * through a FolderViewModel reference, not a FolderModel one.
 */
using Filer.ExpressApp.StaticItems;
using FenleNix.Platform.Models;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Filer.ExpressApp.ViewModels
{
    public class FolderViewModel : FolderModel, INotifyPropertyChanged
    {
        #region Private Vars

        private string _FolderIcon;
        private string _FolderInfoIcon;
        private Color _RowBackColor;
        private Color _RowForeColor;
        private Color _RowBorderColor;
        #endregion
        #region Constructor

        /// <summary>
        /// Running the defaults through the property setters means a freshly built row already has
        /// icons and colors before any binding reads them.
        /// </summary>
        public FolderViewModel()
        {
            SetViewModelDefaults();
        }
        #endregion

        #region NotifyPropertyChanged Methods

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The compiler supplies the calling property's name through CallerMemberName, so each
        /// setter passes nothing and the event carries, for example, "FolderIcon".
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "") {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        //Yes, this is a bit of heavy code
        //but is easier to have the correct naming schemes on all the entry labels

        public new string UserDefinedColumnValue1 {
            get {
                return base.UserDefinedColumnValue1;
            }
            set {
                // Writes to the hidden base property, then notifies; there is no equality check,
                // so the event is raised even when the new value equals the old one.
                base.UserDefinedColumnValue1 = value;
                NotifyPropertyChanged();
            }
        }

        public new string UserDefinedColumnValue2 {
            get {
                return base.UserDefinedColumnValue2;
            }
        set {
                base.UserDefinedColumnValue2 = value;
                NotifyPropertyChanged();
            }
        }

        public new string UserDefinedColumnValue3 {
            get {
                return base.UserDefinedColumnValue3;
            }
            set {
                base.UserDefinedColumnValue3 = value;
                NotifyPropertyChanged();
            }
        }

        public new string UserDefinedColumnValue4 {
            get {
                return base.UserDefinedColumnValue4;
            }
            set {
                base.UserDefinedColumnValue4 = value;
                NotifyPropertyChanged();
            }
        }

        public new string UserDefinedColumnValue5 {
            get {
                return base.UserDefinedColumnValue5;
            }
            set {
                base.UserDefinedColumnValue5 = value;
                NotifyPropertyChanged();
            }
        }

        public string FolderIcon {
            get {
                return _FolderIcon;
            }
            set {
                _FolderIcon = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Called both by the constructor and by SetAsAnInActiveFolder, so it resets all five
        /// display values, including the fore and border colors that SetAsTheActiveFolder never
        /// touches.
        /// </summary>
        private void SetViewModelDefaults() {
            FolderIcon = "foldergray.png";
            FolderInfoIcon = "informationgray.png";
            RowBackColor = Color.Transparent;
            RowForeColor = Color.Black;
            RowBorderColor = Color.FromHex(AppWideItems.MainBrushAccentColor);
        }

        
        /// <summary>
        /// Hides the base StatusID so that a status change is announced to bindings, the same
        /// pattern as the user column values.
        /// </summary>
        public new int StatusID {
            get {
                return base.StatusID;
            }
            set {
                base.StatusID = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Changes only the two icons and the background; the foreground and border keep whatever
        /// the defaults set.
        /// </summary>
        public void SetAsTheActiveFolder() {
            FolderIcon = "folderblack.png";
            FolderInfoIcon = "informationblack.png";
            RowBackColor = Color.FromHex(AppWideItems.MainBrushAccentColor);
        }

        /// <summary>
        /// Deactivation is a full reset to defaults, so any color set elsewhere on this row is
        /// overwritten too.
        /// </summary>
        public void SetAsAnInActiveFolder() {
            SetViewModelDefaults();
        }

        public Color RowBackColor {
            get {
                return _RowBackColor;
            }
            set {
                _RowBackColor = value;
                NotifyPropertyChanged();
            }
        }

        public Color RowForeColor {
            get {
                return _RowForeColor;
            }
            set {
                _RowForeColor = value;
                NotifyPropertyChanged();
            }
        }

        public Color RowBorderColor {
            get {
                return _RowBorderColor;
            }
            set {
                _RowBorderColor = value;
                NotifyPropertyChanged();
            }
        }

        public string FolderInfoIcon {
            get {
                return _FolderInfoIcon;
            }
            set {
                _FolderInfoIcon = value;
                NotifyPropertyChanged();
            }
        }
    }

    #endregion
}

/*
 * Wraps a record model for a Xamarin.Forms list row, re-exposing Name, StatusID and SizeBytes with
 * change notification and adding icons and colors that depend on selection. SetAsSelected and
 * SetAsUnselected flip IsSelected, swap the info icon and background, then announce GetIcon, which
 * builds the file icon name from the extension and the selection state. The constructor applies
 * the unselected look. It also wires RequestRecordDataCommand to broadcast this record over
 * MessagingCenter under "RequestingViewRecordLabels", so a page subscribed to that message can
 * react.
 */
using Filer.ExpressApp.StaticItems;
using FenleNix.Platform.Models;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace Filer.ExpressApp.ViewModels
{
    public class RecordViewModel : RecordModel, INotifyPropertyChanged
    {
        #region Private Var

        private string _DocInfoIcon;
        private Color _RowBackColor;
        private Color _RowForeColor;
        private Color _RowBorderColor;
        #endregion
        #region Properties Definition

        #endregion
        #region Constructor

        public RecordViewModel()
        {
            SetViewModelDefaults();
            InitViewModelProperties();  
        }
        #endregion

        #region ICommands

        /// <summary>
        /// The public setter lets a caller replace the command that the constructor assigns in
        /// InitViewModelProperties.
        /// </summary>
        public ICommand RequestRecordDataCommand { get; set; }
        #endregion

        #region NotifyPropertyChanged Methods

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call this without
        /// arguments; explicit names are passed only for computed properties such as GetIcon.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        //Yes, this is a bit of heavy code
        //but is easier to have the correct naming schemes on all the entry labels
        public string DocExtensionToLower {
            get {
                // Computed on each read from the base extension; no PropertyChanged is raised for
                // it, so bindings see a new value only when they re-read it.
                return base.DocExtension.ToLower();
            }
        }

        public string DocExtensionToUpper {
            get {
                return base.DocExtension.ToUpper();
            }
        }

        public new string Name {
            get {
                return base.Name;
            }
            set {
                base.Name = value;
                NotifyPropertyChanged();
            }
        }


        public new int StatusID {
            get {
                return base.StatusID;
            }
            set {
                base.StatusID = value;
                NotifyPropertyChanged();
            }
        }


        public new long SizeBytes
        {
            get
            {
                return base.SizeBytes;
            }
            set
            {
                base.SizeBytes = value;
                NotifyPropertyChanged();
            }
        }

        public string DocInfoIcon {
            get {
                return _DocInfoIcon;
            }
            set {
                _DocInfoIcon = value;
                NotifyPropertyChanged();
            }
        }

        public void SetAsSelected()
        {
            IsSelected = true;
            DocInfoIcon = "informationblack.png";
            RowBackColor = Color.FromHex(AppWideItems.MainBrushAccentColor);
            // IsSelected is a plain auto-property with no notification, so GetIcon must be
            // announced by name for bound images to re-read the black variant.
            NotifyPropertyChanged("GetIcon");
        }

        public void SetAsUnselected()
        {
            IsSelected = false;
            DocInfoIcon = "informationgray.png";
            RowBackColor = Color.Transparent;
            NotifyPropertyChanged("GetIcon");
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
            set
            {
                _RowBorderColor = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Raises no PropertyChanged; change it through SetAsSelected or SetAsUnselected so that
        /// the file icon, info icon and background stay in step.
        /// </summary>
        public Boolean IsSelected { get; set; }

        public string GetIcon {
            get
            {
                string returnValue = ""; 
                // Normalises the extension; for example, " .PDF" becomes "pdf". If
                // AvaliableExtList contains it, a selected row gets "pdfblack.png" and an
                // unselected one "pdfgray.png"; otherwise the unknown icons are used.
                string ext = DocExtension.Trim().ToLower().Replace(".","");

                if (AppWideItems.AvaliableExtList.Contains(ext))
                {
                    if (IsSelected)
                    {
                        returnValue = $"{ext}black.png";
                    }
                    else
                    {
                        returnValue = $"{ext}gray.png";
                    }
                }
                else
                {
                    if (IsSelected)
                    {
                        returnValue = "unknownblack.png";
                    }
                    else
                    {
                        returnValue = "unknowngray.png";
                    }
                }

                return returnValue;
            }
        }
        /// <summary>
        /// Unlike SetAsUnselected, this also sets the foreground and border colors, which the
        /// selection methods leave alone.
        /// </summary>
        private void SetViewModelDefaults()
        {
            RowBackColor = Color.Transparent;
            DocInfoIcon = "informationgray.png";
            RowForeColor = Color.Black;
            RowBorderColor = Color.FromHex(AppWideItems.MainBrushAccentColor);
        }
        #endregion

        #region Commands Definition

        private void SendMsgToRequestRecordLabelsContentPage()
        {
            // Sends this instance as the message sender; nothing comes back, so any response has
            // to come from a subscriber.
            MessagingCenter.Send<RecordViewModel>(this, "RequestingViewRecordLabels");
        }

        #endregion


        #region VND Methods

        private void InitViewModelProperties()
        {
            RequestRecordDataCommand = new Command(SendMsgToRequestRecordLabelsContentPage);
        }
        #endregion


    }
}

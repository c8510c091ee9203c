/*
 * Wraps a folder label field type so that it shows as a readable name, and carries the plumbing
 * for raising property-change notifications.
 */
using FenleNix.Platform.Enums;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FenleNix.Platform.Models
{
    public class LabelDataTypeHelper : INotifyPropertyChanged
    {
        public FolderLabelFieldType DataType { get; set; }

        /// <summary>
        /// Returns the display label for DataType: NumberNumeric shows as "Decimal" while NumberInt
        /// shows as "Number", so the two numeric kinds stay distinct.
        /// </summary>
        public override String ToString()
        {
            var dataType = "";
            switch (DataType)
            {
                case FolderLabelFieldType.Text:
                    dataType = "Text";
                    break;
                case FolderLabelFieldType.NumberNumeric:
                    dataType = "Decimal";
                    break;
                case FolderLabelFieldType.NumberInt:
                    dataType = "Number";
                    break;
                case FolderLabelFieldType.DateTime:
                    dataType = "Date";
                    break;
                case FolderLabelFieldType.AutoNumber:
                    dataType = "Auto Number";
                    break;
                // Any other enum value falls back to "Text" rather than its own enum name.
                default:
                    dataType = "Text";
                    break;
            }

            return dataType;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When no name is passed, CallerMemberName fills propertyName with the calling member's
        /// name; with no subscribers, the null check makes the call do nothing.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

using Newtonsoft.Json;

namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This model provides the information needed for the folder label.
	/// </summary>
	public class FolderLabelModel
    {
		/// <summary>
		/// Public constructor.
		/// </summary>
		public FolderLabelModel()
		{
			// DateValue is nullable, yet a new label starts at MinValue instead of null;
			// LabelValue reads any year at or below 1901 as empty, so a fresh DateTime label shows
			// an empty string until a date is assigned.
			DateValue = System.DateTime.MinValue; //To have a Nullable but an actual value instead of null
		}
		/// <summary>
		/// The Folder Index ID
		/// </summary>
		public int FolderIndexID { get; set; }
		/// <summary>
		/// The Locker ID.
		/// </summary>
		public int LockerID { get; set; }
		/// <summary>
		/// The Folder ID.
		/// </summary>
		public int FolderID { get; set; }
		/// <summary>
		/// The sort order.
		/// </summary>
		public int SortOrder { get; set; }
		/// <summary>
		/// The Name of the label.
		/// </summary>
		public string Name { get; set; }
		/// <summary>
		/// The old name to use for editing a name of an index.
		/// </summary>
		public string OldNameForEdit { get; set; }
		/// <summary>
		/// The index type.
		/// </summary>
		public int IndexType { get; set; }
		/// <summary>
		/// The index entry mask.
		/// </summary>
		public string IndexEntryMask { get; set; }
		/// <summary>
		/// Determines whether to update pick list items.
		/// </summary>
		public bool UpdatePickListItems { get; set; }
		/// <summary>
		/// The pick list items.
		/// </summary>
		public System.Collections.Generic.List<LabelDropdownItemModel> PickListItems { get; set; }
		/// <summary>
		/// The display name, accounting for unique fields.
		/// </summary>
		public string DisplayName { get { if (IsIndexUnique) { return "Unique Label: " + Name; } else { return Name; } } }
		/// <summary>
		/// Determines if the index is unique.
		/// </summary>
		public bool IsIndexUnique { get; set; }
		/// <summary>
		/// The data type.
		/// </summary>
		public int DataType { get; set; }
		/// <summary>
		/// Determines if the index will override the autoid data type.
		/// </summary>
		public bool OverrideAutoIDDataType { get; set; }
		/// <summary>
		/// The Text Value.
		/// </summary>
		public string TextValue { get; set; }
        /// <summary>
        /// The Date Value.
        /// </summary>
        public System.DateTime? DateValue { get; set; } //Have a nullable type here so the null value is checked.
		/// <summary>
		/// The Int Value.
		/// </summary>
		public int IntValue { get; set; }
		/// <summary>
		/// The Decimal Value.
		/// </summary>
		public decimal DecimalValue { get; set; }
		/// <summary>
		/// The user id of the user that created this label.
		/// </summary>
		public int CreatedBy { get; set; }
		/// <summary>
		/// The user id of the user that modified this label.
		/// </summary>
		public int ModifiedBy { get; set; }
		/// <summary>
		/// The date and time this label was created.
		/// </summary>
		public System.DateTime CreatedOn { get; set; }
		/// <summary>
		/// The date and time this label was modified.
		/// </summary>
		public System.DateTime ModifiedOn { get; set; }
		/// <summary>
		/// The width of the box
		/// </summary>
		[JsonIgnore]
		public double WidthOfBox { get; set; }
		/// <summary>
		/// Determines that this label will be flagged for delete.
		/// </summary>
		public bool FlaggedForDelete { get; set; }
		/// <summary>
		/// This is an extention to create a custom value based on available data types.
		/// </summary>
		public string LabelValue
		{
			get
			{
				string lv = "";
				// DataType is a plain int cast to the enum, so a number with no matching member
				// falls to default and yields an empty string rather than throwing.
				switch ((Enums.FolderLabelFieldType)DataType)
				{
					case Enums.FolderLabelFieldType.Text:
						// A Text label returns TextValue as stored, which may be null when it was
						// never set.
						lv = TextValue;
						break;
					case Enums.FolderLabelFieldType.NumberNumeric:
						// The decimal and int forms use the current culture, so the same
						// DecimalValue can read 1.5 on one client and 1,5 on another.
						lv = DecimalValue.ToString();
						break;
					case Enums.FolderLabelFieldType.NumberInt:
					case Enums.FolderLabelFieldType.AutoNumber:
						lv = IntValue.ToString();
						break;
					case Enums.FolderLabelFieldType.DateTime:
						// Null, MinValue (year 1) and any year up to 1901 all count as no date; a
						// stored 1900-01-01 therefore reads back as empty.
						if (DateValue == null || DateValue.Value.Year <= 1901)
						{
							return string.Empty;
						}
						// The "d" pattern gives the short date of the current culture, so the time
						// of day is dropped and the format differs by locale.
						return DateValue.Value.ToString("d"); //Only date, no time
					default:
						break;
				}
				return lv;
			}
			set
			{
				// The setter writes only the typed field that matches DataType, so DataType must
				// be set before LabelValue; otherwise the value lands in the wrong field or is
				// lost.
				switch ((Enums.FolderLabelFieldType)DataType)
				{
					case Enums.FolderLabelFieldType.Text:
						TextValue = value;
						break;
					case Enums.FolderLabelFieldType.NumberNumeric:
						// Convert.ToDecimal turns null into 0 and throws FormatException on text
						// that is not a number, so a bad entry stops the assignment instead of
						// flagging it.
						DecimalValue = System.Convert.ToDecimal(value);
						break;
					case Enums.FolderLabelFieldType.NumberInt:
					case Enums.FolderLabelFieldType.AutoNumber:
						// Convert.ToInt32 turns null into 0, throws on non-numeric text and throws
						// OverflowException above 2147483647.
						IntValue = System.Convert.ToInt32(value);
						break;
					case Enums.FolderLabelFieldType.DateTime:
                        if(string.IsNullOrWhiteSpace(value))
                        {
                            // Blank or whitespace input clears the date and counts as a valid
                            // entry, which lets a user empty the field on purpose.
                            DateValue = null;
                            WasLastDateLabelValueValid = true; //An empty value is a valid null date.
                        }
                        else
                        {

                            System.DateTime parsedDate = System.DateTime.MinValue;
                            // TryParse follows the current culture, so "03/04/2020" gives March 4
                            // on one locale and April 3 on another.
                            if (System.DateTime.TryParse(value, out parsedDate))
                            {
                                DateValue = parsedDate;
                                WasLastDateLabelValueValid = true;
                            }
                            else
                            {
                                // Unparsable text also clears DateValue, and only the false flag
                                // tells it apart from a deliberate blank.
                                DateValue = null;
                                WasLastDateLabelValueValid = false;
                            }
                        }
						break;
					default:
						break;
				}
			}
		}
		
		/// <summary>
		/// Was the last value typed for this label a valid date value? Used to determine if the current value saving should be null for DateTime fields.
		/// </summary>
		public bool WasLastDateLabelValueValid { get; set; }
		/// <summary>
		/// Custom bool 1. This allows the Android UI to specify if the bool out of the OCR overlay is good to send to the server.
		/// </summary>
		public bool CustomBool1 { get; set; }
    }
}

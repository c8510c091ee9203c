namespace FenleNix.Platform.Models
{
    /// <summary>
    /// The Folder Model
    /// </summary>
    public class FolderModel
    {
		/// <summary>
		/// The folder ID.
		/// </summary>
		public int FolderID { get; set; }
		/// <summary>
		/// The Locker ID.
		/// </summary>
		public int LockerID { get; set; }
		/// <summary>
		/// The Folder Name.
		/// </summary>
		public string FolderName { get; set; }
		/// <summary>
		/// The Parent ID.
		/// </summary>
		public int ParentID { get; set; }
		/// <summary>
		/// The Date and Time this folder was created on.
		/// </summary>
		public System.DateTime CreatedOn { get; set; }
		/// <summary>
		/// The user id of the user that created this folder.
		/// </summary>
		public int CreatedByID { get; set; }
		/// <summary>
		/// The user that created this folder.
		/// </summary>
		public string CreatedBy { get; set; }
		/// <summary>
		/// The user id of the user that modified this folder.
		/// </summary>
		public int ModifiedByID { get; set; }
		/// <summary>
		/// The username of the user that modified this folder.
		/// </summary>
		public string ModifiedBy { get; set; }
		/// <summary>
		/// The date and time that this folder was modified on.
		/// </summary>
		public System.DateTime ModifiedOn { get; set; }
		/// <summary>
		/// The security number of this folder.
		/// </summary>
		public int SecurityNumber { get; set; }

		/// <summary>
		/// Status and StatusID share one value; each setter updates both fields so they can never
		/// disagree.
		/// </summary>
		Enums.DocumentStatusTypeEnum _Status;
		/// <summary>
		/// The Current Status.
		/// </summary>
		public Enums.DocumentStatusTypeEnum Status
		{
			get
			{
				return _Status;
			}
			set
			{
				_Status = value;
				// A status set through the enum shows up straight away in StatusID, e.g. a member
				// with value 2 makes StatusID 2.
				_StatusID = (int)value;
			}
		}
		int _StatusID;
		/// <summary>
		/// The Status ID.
		/// </summary>
		public int StatusID
		{
			get
			{
				return _StatusID;
			}
			set
			{
				_StatusID = value;
				// The cast does not check range, so a StatusID with no matching member is still
				// stored and Status holds an unnamed enum value.
				_Status = (Enums.DocumentStatusTypeEnum)value;
			}
		}
		/// <summary>
		/// The User ID that currently has this item checked out.
		/// </summary>
		public int StatusUserID { get; set; }
		/// <summary>
		/// The username of the user that has this item checked out.
		/// </summary>
		public string StatusUsername { get; set; }
		/// <summary>
		/// User Defined 1
		/// </summary>
		public string UserDefined1
		{
			get
			{
				// A slot with no column name gives an empty string even if its value is set, so
				// nameless values never reach the display.
				if (string.IsNullOrWhiteSpace(UserDefinedColumnName1))
				{
					return "";
				}
				else
				{
					// When a name exists, the value is appended as it stands; a null value gives
					// "Name: " with nothing after the colon.
					return UserDefinedColumnName1 + ": " + UserDefinedColumnValue1;
				}
			}
		}
		/// <summary>
		/// User Defined 2
		/// </summary>
		public string UserDefined2
		{
			get
			{
				// Same rule as slot 1: without a column name the value is hidden.
				if (string.IsNullOrWhiteSpace(UserDefinedColumnName2))
				{
					return "";
				}
				else
				{
					return UserDefinedColumnName2 + ": " + UserDefinedColumnValue2;
				}
			}
		}
		/// <summary>
		/// User Defined 3
		/// </summary>
		public string UserDefined3
		{
			get
			{
				// Same rule as slot 1: without a column name the value is hidden.
				if (string.IsNullOrWhiteSpace(UserDefinedColumnName3))
				{
					return "";
				}
				else
				{
					return UserDefinedColumnName3 + ": " + UserDefinedColumnValue3;
				}
			}
		}
		/// <summary>
		/// User Defined 4
		/// </summary>
		public string UserDefined4
		{
			get
			{
				// Same rule as slot 1: without a column name the value is hidden.
				if (string.IsNullOrWhiteSpace(UserDefinedColumnName4))
				{
					return "";
				}
				else
				{
					return UserDefinedColumnName4 + ": " + UserDefinedColumnValue4;
				}
			}
		}
		/// <summary>
		/// User Defined 5
		/// </summary>
		public string UserDefined5
		{
			get
			{
				// Same rule as slot 1: without a column name the value is hidden.
				if (string.IsNullOrWhiteSpace(UserDefinedColumnName5))
				{
					return "";
				}
				else
				{
					return UserDefinedColumnName5 + ": " + UserDefinedColumnValue5;
				}
			}
		} 
		/// <summary>
		/// The User Defined Column Name 1
		/// </summary>
		public string UserDefinedColumnName1 { get; set; }
		/// <summary>
		/// The User Defined Column Name 2
		/// </summary>
		public string UserDefinedColumnName2 { get; set; }
		/// <summary>
		/// The User Defined Column Name 3
		/// </summary>
		public string UserDefinedColumnName3 { get; set; }
		/// <summary>
		/// The User Defined Column Name 4
		/// </summary>
		public string UserDefinedColumnName4 { get; set; }
		/// <summary>
		/// The User Defined Column Name 5
		/// </summary>
		public string UserDefinedColumnName5 { get; set; }
		/// <summary>
		/// The User Defined Column Value 1
		/// </summary>
		public string UserDefinedColumnValue1 { get; set; }
		/// <summary>
		/// The User Defined Column Value 2
		/// </summary>
		public string UserDefinedColumnValue2 { get; set; }
		/// <summary>
		/// The User Defined Column Value 3
		/// </summary>
		public string UserDefinedColumnValue3 { get; set; }
		/// <summary>
		/// The User Defined Column Value 4
		/// </summary>
		public string UserDefinedColumnValue4 { get; set; }
		/// <summary>
		/// The User Defined Column Value 5
		/// </summary>
		public string UserDefinedColumnValue5 { get; set; }
		/// <summary>
		/// The User Defined Column Values.
		/// </summary>
		public System.Collections.Generic.List<string> UserDefinedColumns { get; set; }
		/// <summary>
		/// Is the folder deleted?
		/// </summary>
		public bool IsDeleted { get; set; }
		/// <summary>
		/// The user id of the user that deleted this folder.
		/// </summary>
		public int DeletedByID { get; set; }
		/// <summary>
		/// The date and time that this folder was deleted on.
		/// </summary>
		public System.DateTime DeletedOn { get; set; }
		/// <summary>
		/// Permission - Allowes to view the folder.
		/// </summary>
		public bool AllowView { get; set; }
		/// <summary>
		/// Permission - Allowes to edit the folder.
		/// </summary>
		public bool AllowEdit { get; set; }
		/// <summary>
		/// Permission - Allowes to delete the folder.
		/// </summary>
		public bool AllowDelete { get; set; }
		/// <summary>
		/// Total amount of subfolders.
		/// </summary>
		public int FolderCount { get; set; }
		/// <summary>
		/// Total amount of documents.
		/// </summary>
		public int DocumentCount { get; set; }
	}
}

namespace FenleNix.Platform.Models
{
	/// <summary>
	/// This model provides the basic information about the Comments.
	/// </summary>
	public class ItemCommentModel
    {
		/// <summary>
		/// The Comment ID
		/// </summary>
		public int CommentID { get; set; }
		/// <summary>
		/// The Folder ID.
		/// </summary>
		public int FolderID { get; set; }
		/// <summary>
		/// The Document ID.
		/// </summary>
		public int DocumentID { get; set; }
		/// <summary>
		/// The Security Number.
		/// </summary>
		public int SecurityNumber { get; set; }
		/// <summary>
		/// The user id that created this comment.
		/// </summary>
		public int CreatedByID { get; set; }
		/// <summary>
		/// The username of the user that created this comment.
		/// </summary>
		public string CreatedByUsername { get; set; }
		/// <summary>
		/// The fullname of the user that created this comment.
		/// </summary>
		public string CreatedByFullname { get; set; }
		/// <summary>
		/// The date and time this comment was created.
		/// </summary>
		public System.DateTime CreatedOn { get; set; }
		/// <summary>
		/// The user id that modified this comment.
		/// </summary>
		public int ModifiedByID { get; set; }
		/// <summary>
		/// The username of the user that modified this comment.
		/// </summary>
		public string ModifiedByUsername { get; set; }
		/// <summary>
		/// The fullname of the user that modified this comment.
		/// </summary>
		public string ModifiedByFullname { get; set; }
		/// <summary>
		/// The date and time this comment was modified.
		/// </summary>
		public System.DateTime ModifiedOn { get; set; }
		/// <summary>
		/// The user id that deleted this comment.
		/// </summary>
		public int DeletedByID { get; set; }
		/// <summary>
		/// The username of the user that deleted this comment.
		/// </summary>
		public string DeletedByUsername { get; set; }
		/// <summary>
		/// The fullname of the user that deleted this comment.
		/// </summary>
		public string DeletedByFullname { get; set; }
		/// <summary>
		/// The date and time this comment was deleted.
		/// </summary>
		public System.DateTime DeletedOn { get; set; }
		/// <summary>
		/// Determines whether this comment is deleted.
		/// </summary>
		public bool IsDeleted { get; set; }
		/// <summary>
		/// The comment.
		/// </summary>
		public string Comment { get; set; }
	}
}

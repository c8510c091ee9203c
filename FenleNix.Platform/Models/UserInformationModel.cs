/*
 * Profile and permission data for one user, including password fields, license class, role flags
 * and the user's image as a Base64 string.
 */
using Newtonsoft.Json;
using System;

namespace FenleNix.Platform.Models
{
    public class UserInformationModel
    {
        public int UserID { get; set; }
        public string Username { get; set; }
        public string FullName { get; set; }
        public string EmailAddress { get; set; }
        public string Password { get; set; }
        public string Phone { get; set; }
        public string Title { get; set; }
        public string Department { get; set; }
        public string Location { get; set; }
        public string UserIDGuid { get; set; }
        public byte LicenseClass { get; set; }
        public DateTime LastPassChangedOn { get; set; }
        public bool UpdatePassword { get; set; }
        public string UserImageBase64String { get; set; }
        public bool IsAdministrator { get; set; }
        public bool IsFlowProcUser { get; set; }
        public bool IsReportingUser { get; set; }
        public bool IsShareUser { get; set; }
        public bool IsFlowProcNotificationEnabled { get; set; }

        /// <summary>
        /// JsonIgnore keeps this display string out of JSON. It formats as "FullName
        /// (EmailAddress)", and null parts print as empty, so when both are null it gives " ()".
        /// </summary>
        [JsonIgnore]
        public string GetFullWithEmail { get { return String.Format("{0} ({1})", FullName, EmailAddress); } }
    }
}

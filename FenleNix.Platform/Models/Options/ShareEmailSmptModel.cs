/*
 * Settings for sending share emails over SMTP: server, port, sender credentials, SSL flag, subject
 * and body with an HTML flag, CC and BCC addresses, and the share portal URL.
 */
namespace FenleNix.Platform.Models.Options
{
    public class ShareEmailSmptModel
    {
        public string SHAREsmtpServerAddress { get; set; }
        public int SHAREPortToSendEmail { get; set; }
        public string SHAREFromEmailUsername { get; set; }
        public string SHAREFromEmailPassword { get; set; }
        public bool SHAREEnableSsl { get; set; }
        public string SHAREEmailBody { get; set; }
        public string SHAREEmailSubject { get; set; }
        public bool SHAREIsHtmlBody { get; set; }
        public string SHARECCEmailAddress { get; set; }
        public string SHAREBCCEmailAddress { get; set; }
        public string URLForSharePortal { get; set; }
    }
}

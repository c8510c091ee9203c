/*
 * Carries the name of one SMTP server for a user's email setting.
 */
namespace FenleNix.Platform.Models
{
    public class SetUserEmailServer
    {
        public string SMTPServer { get; set; }
    }
}

/*
 * Carries a server URL and an authorization item, both set through the constructor.
 */
namespace FenleNix.Platform.Models.Common
{
    public class FXServerConnMdl
    {
        public const string FXLoginSplit = "_F_X_";
        public string ServerURLLocation { get; set; }
        public string AuthorizationItm { get; set; }

        public FXServerConnMdl(string ServerURLLocation,
                                string AuthorizationItm)
        {
            // The parameters share the property names, so this. is needed to assign the properties
            // instead of the parameters.
            this.ServerURLLocation = ServerURLLocation;
            this.AuthorizationItm = AuthorizationItm;
        }
    }
}

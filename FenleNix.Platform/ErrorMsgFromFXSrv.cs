/*
 * Carries the Message that EnsureSuccessStatusCodeOverride reads from a 400 response's JSON body.
 */
using FenleNix.Platform.Models;
using Newtonsoft.Json;
using System.Net.Http;

namespace FenleNix.Platform
{
    public class ErrorMsgFromFXSrv
    {
        public string Message { get; set; }
    }//end class
}

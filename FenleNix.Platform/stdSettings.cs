/*
 * Service class whose only behaviour is the stdTempleClass base constructor.
 */
using FenleNix.Platform.Models.Common;
using FenleNix.Platform.Models.Settings;
using FenleNix.Platform.Models;

namespace FenleNix.Platform
{
    public class stdSettings : stdTempleClass
    {
        
    }
}

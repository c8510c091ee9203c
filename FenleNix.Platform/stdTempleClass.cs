/*
 * Base constructor runs stdReusable.InitTheHC for every derived service instance.
 */
using System.Net.Http;

namespace FenleNix.Platform
{
    public class stdTempleClass
    {
        public stdTempleClass() {
            stdReusable.InitTheHC();
        }
    }
}

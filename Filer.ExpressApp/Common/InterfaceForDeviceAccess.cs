using FenleNix.Platform.Models;
using System.IO;

namespace Filer.ExpressApp.Common
{
    /// <summary>
    /// Platform code implements this so the shared project can save files without depending on
    /// device storage APIs.
    /// </summary>
    public interface InterfaceForDeviceAccess
    {
        // Save File to Device based on parameters.
        void SaveStreamToDeviceStorage(Stream fileStream, RecordModel RecordMdl, bool DoOpenAfterSaved);
    }
}

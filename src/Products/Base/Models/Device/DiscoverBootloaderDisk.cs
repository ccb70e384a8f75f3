using System.IO;

namespace IxviDor.Products.Base.Models.Device
{
    public class DiscoverBootloaderDisk
    {
        /// <summary>
        /// Returns the root name of the first drive, in drive order, labelled ESIGNBOOT or
        /// SIGNALBOOT. Returns null if there is none. Drives that are not ready have no label.
        /// </summary>
        public static string Get()
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (!drive.IsReady)
                {
                    continue;
                }

                if (drive.VolumeLabel == "ESIGNBOOT")
                {
                    return drive.Name;
                }

                if (drive.VolumeLabel == "SIGNALBOOT")
                {
                    return drive.Name;
                }
            }

            return null;
        }
    }
}

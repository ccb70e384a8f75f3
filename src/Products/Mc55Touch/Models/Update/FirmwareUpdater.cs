/*
 * Fetches this product's firmware update info from a fixed address, using the download logic of
 * AbstractUpdater.
 */
using System.Threading.Tasks;
using IxviDor.Main.Models.Update;

namespace IxviDor.Products.Mc55Touch.Models.Update
{
    public class FirmwareUpdater : AbstractUpdater
    {
        public async Task<Response> GetResponse()
        {
            return await GetResponse("https://firmware-updates.example/gfx/file/MC55TouchS/firmware/updateinfo.json");
        }
    }
}

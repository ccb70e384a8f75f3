/*
 * Supplies the fixed address of the software update info document to the shared
 * download-and-validate routine.
 */
namespace IxviDor.Main.Models.Update;

public class SoftwareUpdater : AbstractUpdater
{
    public async System.Threading.Tasks.Task<Response> GetResponse()
    {
        return await GetResponse("https://www.vendor.example/gfx/file/eSIGN/software/updateinfo.json");
    }
}

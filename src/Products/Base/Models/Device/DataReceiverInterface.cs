/*
 * Callback contract that is called with received data.
 */
namespace IxviDor.Products.Base.Models.Device
{
    public interface DataReceiverInterface
    {
        void OnDataReceived(DataReceived dataReceived);
    }
}

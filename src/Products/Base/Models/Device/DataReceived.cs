/*
 * Carries one delivery from a connection to its receiver: a success flag, the received bytes and
 * an optional error text, all fixed at construction.
 */
namespace IxviDor.Products.Base.Models.Device
{
    public class DataReceived
    {

        public byte[] Data { get; }
        public bool Success { get; }
        public string ErrorMessage { get; }

        public DataReceived(bool success, byte[] data = null, string errorMessage = null)
        {
            Data = data;
            Success = success;
            ErrorMessage = errorMessage;
        }
    }
}

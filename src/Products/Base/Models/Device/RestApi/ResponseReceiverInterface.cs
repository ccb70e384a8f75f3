/*
 * Callback contract for REST calls: one method handles a received response, the other a failure
 * with that response and its error messages.
 */
using System.Collections.Generic;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;

namespace IxviDor.Products.Base.Models.Device.RestApi
{
    public interface ResponseReceiverInterface
    {
        void OnResponseReceived(AbstractResponse response);

        void OnFailure(AbstractResponse response, List<string> errorMessages);
    }
}

/*
 * Adapts two delegates to ResponseReceiverInterface, so callers can handle a request's outcome
 * with lambdas instead of a dedicated class.
 */
using System;
using System.Collections.Generic;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi
{
    /// <summary>
    /// Forwards device responses to the supplied success and failure actions.
    /// </summary>
    public class ResponseReceiver : ResponseReceiverInterface
    {
        private readonly Action<AbstractResponse> onResponseReceived;
        private readonly Action<AbstractResponse, List<string>> onFailure;

        /// <summary>
        /// A null delegate is stored as given and throws NullReferenceException when its callback
        /// fires.
        /// </summary>
        public ResponseReceiver(Action<AbstractResponse> onResponseReceived, Action<AbstractResponse, List<string>> onFailure)
        {
            this.onResponseReceived = onResponseReceived;
            this.onFailure = onFailure;
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            onResponseReceived(response);
        }

        /// <summary>
        /// The error message list is passed on unchanged, together with the response that failed.
        /// </summary>
        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            onFailure(response, errorMessages);
        }
    }
}

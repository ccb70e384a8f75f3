/*
 * Sends requests over one connection one at a time and routes incoming data to the reply of the
 * request in flight. AddRequest appends a request, and Progress starts the head request when none
 * is active. A finished reply, a failure or a timeout calls ProgressNext, which drops the head and
 * starts the next request. A 30-second timer guards each wait for data; when it expires, the
 * connection is closed and every later request fails at once without being written.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using System;

using IxviDor.Products.Base.Models.Device.RestApi.Connections;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;

namespace IxviDor.Products.Base.Models.Device.RestApi
{
    public class RestApiQueue: DataReceiverInterface
    {
        List<AbstractRequest> requests = new List<AbstractRequest>();
        AbstractResponse activeResponse;
        AbstractConnection connection;

        DispatcherTimer timeoutTimer = new DispatcherTimer();
        /// <summary>
        /// Only the timeout sets this, and nothing in this class clears it.
        /// </summary>
        bool hasStateFailed = false;

        public RestApiQueue(AbstractConnection connection)
        {
            this.connection = connection;
            connection.RegisterReceiver(this);
            PrepareTimeoutTicker();
        }

        public void AddRequest(AbstractRequest request)
        {
            requests.Add(request);
            Progress();
        }

        void Progress()
        {
            // activeResponse is non-null exactly while the head request is in flight, which stops
            // a second write from starting.
            if (requests.Count == 0 || activeResponse != null)
            {
                return;
            }

            var request = requests[0];
            // The response is created before the failure check so that OnFailure still receives a
            // response object for this request.
            activeResponse = request.CreateResponse(connection.CreateResponseParser());

            if (hasStateFailed)
            {
                request.ResponseReceiver?.OnFailure(activeResponse, connection.Errors);
                ProgressNext();
                return;
            }

            timeoutTimer.Start();
            Write(request);

            // Write returns at its first await, so the receiver hears of success before the write
            // ends. If the write then fails, the receiver also gets OnFailure, but Write sees that
            // the response has already left and does not advance the queue again.
            if (!request.ExpectsResponse)
            {
                timeoutTimer.Stop();
                activeResponse.Request.ResponseReceiver?.OnResponseReceived(activeResponse);
                ProgressNext();
                return;
            }
        }

        async void Write(AbstractRequest request)
        {
            var response = activeResponse;
            // Only the write runs on a worker thread; the rest runs back on the queue's thread.
            if (!await Task.Run(() => connection.Write(request.HttpMessage)))
            {
                // On a failed write the receiver gets the connection errors for its own response,
                // and the queue moves on if this request has not already left it.
                request.ResponseReceiver?.OnFailure(response, connection.Errors);
                if (activeResponse == response)
                {
                    ProgressNext();
                }
            }
        }

        void DataReceiverInterface.OnDataReceived(DataReceived dataReceived)
        {
            timeoutTimer.Stop();

            // Data or a port event with no request waiting, e.g. after a disconnect, belongs to none.
            if (activeResponse == null)
            {
                return;
            }

            if (hasStateFailed || !dataReceived.Success)
            {
                activeResponse?.Request.ResponseReceiver?.OnFailure(
                    activeResponse,
                    connection.Errors
                );

                ProgressNext();
                return;
            }

            activeResponse.AddBinaryData(dataReceived.Data);

            if (activeResponse.IsMessageEndReached())
            {
                activeResponse.Request.ResponseReceiver?.OnResponseReceived(activeResponse);
                ProgressNext();
                return;
            }

            // The reply is incomplete, so the 30 seconds start again from this chunk rather than
            // from the write.
            timeoutTimer.Start();
        }

        void ProgressNext()
        {
            timeoutTimer.Stop();
            activeResponse = null;
            // The head of the list is always the request that was active.
            requests.RemoveAt(0);
            Progress();
        }

        void PrepareTimeoutTicker()
        {
            timeoutTimer.Tick += (s, e) =>
            {
                timeoutTimer.Stop();
                // This flag and the disconnect make every queued and later request fail at once in
                // Progress.
                hasStateFailed = true;
                connection.Disconnect();

                activeResponse.Request.ResponseReceiver?.OnFailure(
                    activeResponse,
                    connection.Errors.Concat(new List<string>{ "Read Timeout" }).ToList()
                );

                ProgressNext();
            };

            timeoutTimer.Interval = TimeSpan.FromSeconds(30);
        }
    }
}

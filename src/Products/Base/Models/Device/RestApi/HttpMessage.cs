/*
 * Builds the raw bytes of an HTTP/1.1 request for the device: a request line, Content-Length, a
 * Content-Type only when there is a body, keep-alive, a blank line, then the body bytes unchanged.
 */
using System.Linq;
using System.Net.Http;
using System.Text;

namespace IxviDor.Products.Base.Models.Device.RestApi
{
    public class HttpMessage
    {
        private const string HEADER_LINE_DELIMITER = "\r\n";

        HttpMethod method;
        string request;
        byte[] payload;

        public HttpMessage(HttpMethod method, string request, byte[] payload = null)
        {
            // A null payload becomes empty, so Content-Length is 0.
            if (payload == null)
            {
                payload = new byte[] { };
            }

            this.payload = payload;
            this.request = request;
            this.method = method;
        }

        public byte[] BuildByteString()
        {
            // For a GET of /api/v1/info with no payload, the header lines are "GET /api/v1/info
            // HTTP/1.1", "Content-Length: 0" and "Connection: keep-alive", each ending in CRLF and
            // followed by one empty CRLF line.
            string httpHeader = method.Method + " " + request + " HTTP/1.1" + HEADER_LINE_DELIMITER;
            httpHeader += "Content-Length: " + payload.Length + HEADER_LINE_DELIMITER;

            if (payload.Length > 0)
            {
                httpHeader += "Content-Type: application/octet-stream" + HEADER_LINE_DELIMITER;
            }

            httpHeader += "Connection: keep-alive" + HEADER_LINE_DELIMITER;
            httpHeader += HEADER_LINE_DELIMITER;

            return Encoding.UTF8.GetBytes(httpHeader).Concat(payload).ToArray();
        }
    }
}

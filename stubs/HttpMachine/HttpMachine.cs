// Stand-in for the HttpMachine library (an HTTP parser), which no registry serves. It holds only the members the
// program calls: HttpParserDelegate with HttpRequestResponse.Body, HttpCombinedParser(delegate) and
// Execute(ArraySegment<byte>). It parses one HTTP/1.1 response (status line, headers and a Content-Length body)
// fed in chunks that may split it anywhere.
using System.Text;

namespace HttpMachine
{
    /// <summary>
    /// One parsed message. Body holds the message body only, without the head.
    /// </summary>
    public class HttpRequestResponse
    {
        public MemoryStream Body { get; } = new MemoryStream();
    }

    /// <summary>
    /// HttpRequestResponse stays null until a whole message has been parsed.
    /// </summary>
    public class HttpParserDelegate
    {
        public HttpRequestResponse? HttpRequestResponse { get; private set; }

        internal void OnMessageEnd(HttpRequestResponse message)
        {
            HttpRequestResponse = message;
        }
    }

    public class HttpCombinedParser
    {
        private readonly HttpParserDelegate parserDelegate;
        private readonly List<byte> head = new List<byte>();
        private HttpRequestResponse? message;
        private long bodyBytesLeft;
        private bool stopped;

        public HttpCombinedParser(HttpParserDelegate parserDelegate)
        {
            this.parserDelegate = parserDelegate;
        }

        /// <summary>
        /// Returns the number of bytes taken. Fewer than given means the message ended before them or the head is
        /// not an HTTP response; the parser then takes nothing more.
        /// </summary>
        public int Execute(ArraySegment<byte> data)
        {
            var taken = 0;
            while (taken < data.Count && !stopped)
            {
                if (message == null)
                {
                    head.Add(data[taken++]);
                    if (IsHeadComplete() && !ParseHead())
                    {
                        stopped = true;
                        return taken;
                    }
                }
                else
                {
                    var count = (int)Math.Min(bodyBytesLeft, data.Count - taken);
                    message.Body.Write(data.Array!, data.Offset + taken, count);
                    taken += count;
                    bodyBytesLeft -= count;
                }

                if (message != null && bodyBytesLeft == 0)
                {
                    stopped = true;
                    parserDelegate.OnMessageEnd(message);
                }
            }

            return taken;
        }

        /// <summary>
        /// The head ends with an empty line (CRLF CRLF, or bare LFs).
        /// </summary>
        private bool IsHeadComplete()
        {
            var n = head.Count;
            return n >= 2 && head[n - 1] == '\n' &&
                   (head[n - 2] == '\n' || (n >= 3 && head[n - 2] == '\r' && head[n - 3] == '\n'));
        }

        /// <summary>
        /// Reads the status line and the headers. Without Content-Length the body is empty.
        /// </summary>
        private bool ParseHead()
        {
            var lines = Encoding.ASCII.GetString(head.ToArray()).Split('\n').Select(line => line.TrimEnd('\r')).ToList();
            var statusLine = lines[0].Split(' ', 3);
            if (statusLine.Length < 2 || !statusLine[0].StartsWith("HTTP/1.") ||
                !int.TryParse(statusLine[1], out _))
            {
                return false;
            }

            long contentLength = 0;
            foreach (var line in lines.Skip(1).Where(line => line.Length > 0))
            {
                var colon = line.IndexOf(':');
                if (colon <= 0)
                {
                    return false;
                }

                if (line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase) &&
                    (!long.TryParse(line.Substring(colon + 1).Trim(), out contentLength) || contentLength < 0))
                {
                    return false;
                }
            }

            message = new HttpRequestResponse();
            bodyBytesLeft = contentLength;
            return true;
        }
    }
}

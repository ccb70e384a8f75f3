/*
 * Parses an HTTP reply that may arrive in several chunks by feeding each chunk to an incremental
 * HttpMachine parser. The body getters need a finished reply, so call them only after
 * IsMessageEndReached returns true.
 */
using System.IO;
using System;

using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;
using HttpMachine;

namespace IxviDor.Products.Base.Models.Device.RestApi.ResponseParser
{
    public class MultiResponseParser : AbstractResponseParser
    {
        private HttpCombinedParser parser;
        private HttpResponseParserDelegate handler;

        public MultiResponseParser()
        {
            handler = new HttpResponseParserDelegate();
            parser = new HttpCombinedParser(handler);
        }

        public override void AddBinaryData(byte[] data)
        {
            base.AddBinaryData(data);
            // Only the new chunk goes to the parser, which keeps its own state between calls.
            parser.Execute(new ArraySegment<byte>(data, 0, data.Length));
        }

        public override bool IsMessageEndReached()
        {
            return handler.IsMessageEndReached();
        }

        public override string GetStringBody()
        {
            // The parser has written the body and left the stream at its end; rewinding lets
            // ReadToEnd return the whole body.
            handler.HttpRequestResponse.Body.Position = 0;
            return new StreamReader(handler.HttpRequestResponse.Body).ReadToEnd();
        }

        public override byte[] GetRawBody()
        {
            return handler.HttpRequestResponse.Body.ToArray();
        }
    }
}

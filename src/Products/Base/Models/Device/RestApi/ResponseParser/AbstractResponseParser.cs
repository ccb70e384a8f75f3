/*
 * Base for reply parsers: every received chunk is appended to Raw, which GetRaw decodes as UTF-8,
 * and subclasses decide when a reply is complete and what its body is.
 */
using System.Linq;
using System.Text;
using System;

namespace IxviDor.Products.Base.Models.Device.RestApi.ResponseParser
{
    public abstract class AbstractResponseParser
    {
        protected byte[] Raw { get; set; } = Array.Empty<byte>();

        public abstract bool IsMessageEndReached();
        public abstract string GetStringBody();

        public virtual void AddBinaryData(byte[] data)
        {
            Raw = Raw.Concat(data).ToArray();
        }

        public virtual byte[] GetRawBody()
        {
            return Raw;
        }

        public string GetRaw()
        {
            return Encoding.UTF8.GetString(Raw);
        }
    }
}

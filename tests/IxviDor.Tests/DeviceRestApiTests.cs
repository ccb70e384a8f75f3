/*
 * Tests the Mc55 REST framing in both directions. Requests must serialise to exact HTTP/1.1 bytes.
 * Responses fed through AddBinaryData must report their end only once the last body byte arrives,
 * after which the typed response exposes the parsed JSON message.
 */
using System.Text;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.Messages;
using Xunit;
using Requests = IxviDor.Products.Mc55Touch.Models.Device.RestApi.Requests;
using Responses = IxviDor.Products.Mc55Touch.Models.Device.RestApi.Responses;

namespace IxviDor.Tests
{
    public class DeviceRestApiTests
    {
        private static byte[] Bytes(string text) => Encoding.UTF8.GetBytes(text);

        [Fact]
        public void RequestsAreFramedAsHttpWithContentTypeOnlyForABody()
        {
            // A request without a body still sends Content-Length: 0 and leaves out Content-Type,
            // and the header order is part of the expected bytes.
            Assert.Equal("GET /api/v1/settings HTTP/1.1\r\nContent-Length: 0\r\nConnection: keep-alive\r\n\r\n",
                Encoding.UTF8.GetString(new Requests.GetSettings(null!).HttpMessage.BuildByteString()));

            var put = new Requests.PutSettings(null!, Settings.From(true, false));
            // 24 is the UTF-8 length of {"npn":true,"pnp":false}, the body that
            // Settings.From(true, false) produces.
            Assert.Equal("PUT /api/v1/settings HTTP/1.1\r\nContent-Length: 24\r\nContent-Type: application/octet-stream\r\n" +
                         "Connection: keep-alive\r\n\r\n{\"npn\":true,\"pnp\":false}",
                Encoding.UTF8.GetString(put.HttpMessage.BuildByteString()));
        }

        [Fact]
        public void AResponseSplitAnywhereCompletesOnlyWithItsLastByte()
        {
            // The lowercase header name checks that Content-Length is matched regardless of case;
            // 12 is the length of {"pnp":true}.
            var raw = Bytes("HTTP/1.1 200 OK\r\ncontent-length: 12\r\nContent-Type: application/json\r\n\r\n{\"pnp\":true}");
            // Every split from 1 to Length-1 leaves both halves non-empty, so the status line, the
            // headers, the blank line and the body are each cut somewhere.
            for (var split = 1; split < raw.Length; split++)
            {
                var response = new Requests.GetSettings(null!).CreateResponse(new MultiResponseParser());
                response.AddBinaryData(raw[..split]);
                Assert.False(response.IsMessageEndReached());

                response.AddBinaryData(raw[split..]);
                Assert.True(response.IsMessageEndReached());
                Assert.True(((Responses.GetSettings)response).GetMessage().GetPnp());
            }
        }

        [Fact]
        public void DeviceInfoIsReadFromTheResponseBody()
        {
            var response = new GetInfo(null!).CreateResponse(new MultiResponseParser());
            response.AddBinaryData(Bytes("HTTP/1.1 200 OK\r\nContent-Length: 88\r\n\r\n" +
                                         "{\"firmwareVersion\":\"v1.2.3\",\"articleNumber\":66300041,\"hardware\":{\"hardwareVariant\":102}}"));

            var info = ((Products.Base.Models.Device.RestApi.Responses.GetInfo)response).GetMessage();
            // The article number 66300041 comes back grouped as 663.000.41.
            Assert.Equal(("v1.2.3", "663.000.41", 102, "white"), (info.GetFirmwareVersion(), info.GetArticleNumber(), info.GetHardwareVariant(), info.GetColor()));
        }
    }
}

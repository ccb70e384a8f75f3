/*
 * Tests that device configurations survive their JSON form. Mc55 states are written, wrapped in a
 * raw HTTP response and read back through the request's own response object. The eSign config must
 * match an exact device string. An empty or null body must read as no state.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using IxviDor.Main.Models.Device.Config;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;
using IxviDor.Products.Mc55Touch.Models.Device.Config;
using Xunit;
using ESign = IxviDor.Products.ESign.Models.Device.Config;
using Requests = IxviDor.Products.Mc55Touch.Models.Device.RestApi.Requests;
using Responses = IxviDor.Products.Mc55Touch.Models.Device.RestApi.Responses;

namespace IxviDor.Tests
{
    public class DeviceConfigTests
    {
        private static StateConfig? ReadState(string body)
        {
            // The first constructor argument is null because only the response side of the request
            // is used here.
            var response = new Requests.GetConfigState(null!, "1").CreateResponse(new MultiResponseParser());
            // Content-Length counts UTF-8 bytes, not characters, so a body with non-ASCII text
            // still ends exactly where the parser stops.
            response.AddBinaryData(Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " +
                                                          Encoding.UTF8.GetByteCount(body) + "\r\n\r\n" + body));
            return ((Responses.GetConfigState)response).GetStateConfig();
        }

        [Fact]
        public void Mc55StateConfigIsWrittenAndReadBackFromTheDevice()
        {
            var written = new StateConfig(new List<State>
            {
                new State(new List<McState>
                {
                    new McState(new Color(1, 2, 3), LightEffectEnum.BLINK_2_HZ, SoundEnum.SOUND7, OutputModeEnum.PULSE, true, 3000)
                }) { description = "Initial" }
            }, 2);

            var read = ReadState(written.Stringify())!;

            // Comparing the two JSON strings checks every written field at once, including the
            // value 2 given to the config.
            Assert.Equal(written.Stringify(), read.Stringify());
        }

        [Fact]
        public void ESignConfigIsWrittenInTheDeviceFormat()
        {
            var written = new ESign.Config(15, true, "white", false, true);
            var state = new ESign.State { Sound = new ESign.Sound(ToneModeEnum.OFF, ESign.VolumeEnum.HIGH0, 2000, repeatCount: 5) };
            state.Segments.Add(new ESign.Segment(new ESign.Color(1, 2, 3), ESign.LightEffectEnum.OFF, 128));
            written.States.Add(state);

            Assert.Equal("{\"States\":[{\"Segments\":[{\"r\":1,\"g\":2,\"b\":3,\"brightness\":128,\"lightEffect\":0}],\"Sound\":{\"mode\":0," +
                         "\"volume\":50,\"frequency01\":2000,\"frequency02\":0,\"frequency03\":0,\"repeatCount\":5,\"repeatPause\":0," +
                         "\"cyclePause\":0,\"holdTime\":0}}],\"color\":\"white\",\"fastReload\":true,\"hasSiren\":true,\"ident\":\"*\"," +
                         "\"isUpsideDown\":false,\"segmentCount\":15}",
                Regex.Replace(written.Stringify(), "\"ident\":\"[0-9a-f-]{36}\"", "\"ident\":\"*\""));
        }

        [Fact]
        public void AnEmptyOrNullStateEndsTheRead()
        {
            // Both an empty body and the JSON literal null read as no configuration rather than
            // failing.
            Assert.Null(ReadState(""));
            Assert.Null(ReadState("null"));
        }
    }
}

using System.Collections.Generic;
using System.Text;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;
using IxviDor.Products.Mc55Touch.Models.Device.Config;
using Xunit;
using Requests = IxviDor.Products.Mc55Touch.Models.Device.RestApi.Requests;
using Responses = IxviDor.Products.Mc55Touch.Models.Device.RestApi.Responses;

namespace IxviDor.Tests
{
    public class DeviceConfigTests
    {
        private static StateConfig? ReadState(string body)
        {
            var response = new Requests.GetConfigState(null!, "1").CreateResponse(new MultiResponseParser());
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

            Assert.Equal(written.Stringify(), read.Stringify());
            var mcState = read.states[0].mcState[0];
            Assert.Equal((2, "Initial", 3, LightEffectEnum.BLINK_2_HZ, SoundEnum.SOUND7, OutputModeEnum.PULSE, true, 3000),
                (read.mode, read.states[0].description, mcState.b, mcState.lightEffect, mcState.sound, mcState.outputMode,
                    mcState.deadEnd, mcState.msToEscalation));
        }

        [Fact]
        public void AnEmptyOrNullStateEndsTheRead()
        {
            Assert.Null(ReadState(""));
            Assert.Null(ReadState("null"));
        }
    }
}

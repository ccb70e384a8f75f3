/*
 * Tests the updater's fetch and version check against a one-shot local HTTP server. Valid update
 * JSON comes back without an error. Unreadable JSON or a malformed version comes back in the error
 * field. Only a strictly newer version counts as an update.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using IxviDor.Main.Models.Update;
using IxviDor.Properties;
using Xunit;

namespace IxviDor.Tests
{
    public class MainUpdaterTests
    {
        /// <summary>
        /// Exposes GetResponse to the tests.
        /// </summary>
        private class Updater : AbstractUpdater
        {
            public Task<Response> Fetch(string url) => GetResponse(url);
        }

        /// <summary>
        /// Serves one HTTP response with the given body on a free local port and fetches it.
        /// </summary>
        private static async Task<Response> Fetch(string body)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint when
            // the URL is built.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var serve = Task.Run(async () =>
            {
                using var client = await listener.AcceptTcpClientAsync();
                var stream = client.GetStream();
                // The request is read once before replying, and its content is not checked.
                await stream.ReadAsync(new byte[8192]);
                var bytes = Encoding.UTF8.GetBytes(body);
                // Connection: close ends the exchange after this one response.
                var head = $"HTTP/1.1 200 OK\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n";
                await stream.WriteAsync(Encoding.ASCII.GetBytes(head).Concat(bytes).ToArray());
            });
            var response = await new Updater().Fetch($"http://localhost:{((IPEndPoint)listener.LocalEndpoint).Port}/");
            await serve;
            listener.Stop();
            return response;
        }

        [Fact]
        public async Task UpdateInfoIsReadAndEveryFailureComesBackAsError()
        {
            var response = await Fetch("{\"latest_version\":\"v1.10.0\",\"url\":\"setup.exe\"}");
            Assert.Null(response.error);
            // 1.10.0 is newer than 1.9.5, so the version parts are compared as numbers, not as
            // text.
            Assert.True(new Updater().IsNewVersionAvailable(response, "v1.9.5"));

            Assert.Equal(Resources.FirmwareUpdate_Error_FailedToParse, (await Fetch("<html>")).error);
            Assert.Equal(Resources.FirmwareUpdate_Error_FailedToParseVersionNumber,
                (await Fetch("{\"latest_version\":\"v1.2\"}")).error);
        }

        [Theory]
        [InlineData("v2.0.0", "v1.9.9", true)]
        [InlineData("v1.2.3", "v1.2.3", false)]
        [InlineData("v1.2.3", "v1.3.0", false)]
        [InlineData("v1.2.10", "v1.2.9", true)]
        public void OnlyAStrictlyNewerVersionIsAnUpdate(string latest, string existing, bool expected)
        {
            Assert.Equal(expected, new Updater().IsNewVersionAvailable(new Response { latestVersion = latest }, existing));
        }
    }
}

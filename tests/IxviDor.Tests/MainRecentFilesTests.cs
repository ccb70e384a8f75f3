/*
 * Checks that the recent-files list keeps at most 50 paths with the newest first and moves a
 * reopened path to the front without duplicating it. XDG_CONFIG_HOME is set before GetInstance,
 * and the saved JSON is found there.
 */
using IxviDor.Main.Models.Storage;
using Xunit;

namespace IxviDor.Tests
{
    public class MainRecentFilesTests
    {
        [Fact]
        public void NewestComeFirstAReopenedPathMovesUpAndOnlyFiftyAreKept()
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            var recentFiles = RecentFiles.GetInstance();
            for (var i = 0; i <= 50; i++)
            {
                recentFiles.Append("file" + i);
            }
            recentFiles.Append("file20");

            var list = recentFiles.Get();
            Assert.Equal(50, list.Count);
            Assert.Equal(new[] { "file20", "file50", "file49" }, list.Take(3));
            Assert.DoesNotContain("file0", list);
            Assert.Single(list, "file20");
            // The stored JSON ends with file20, so the file keeps the reverse of the order that
            // Get returns.
            Assert.Contains("\"file20\"]", File.ReadAllText(Path.Combine(home, "RecentFiles.json")));
        }
    }
}

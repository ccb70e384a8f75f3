/*
 * Checks that the English resource strings load and that the copy-name format places the name
 * first, then the index.
 */
using IxviDor.Properties;
using Xunit;

namespace IxviDor.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void StringsAreEmbeddedAndCopyNamesFormatTheirIndex()
        {
            Assert.Equal("Low", Resources.Brightness_Low);
            Assert.Equal("A Copy 2", string.Format(Resources.State_NameOnCopyWithIndex, "A", 2));
        }
    }
}

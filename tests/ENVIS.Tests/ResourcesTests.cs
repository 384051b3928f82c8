/*
 * Checks that Resources.GlobalTR.FailedToConnectToDB returns its expected English text from the
 * embedded resources.
 */
using Xunit;

namespace ENVIS.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void GlobalTRReadsItsTextFromTheEmbeddedResources()
        {
            Assert.Equal("Failed to connect to DB", Resources.GlobalTR.FailedToConnectToDB);
        }
    }
}

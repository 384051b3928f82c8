using Xunit;

namespace ENVIS.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void WinFormsControlWorksUnderTheDisplay()
        {
            using (var box = new System.Windows.Forms.TextBox { Text = "x" })
                Assert.Equal("x", box.Text);
        }
    }
}

/*
 * Creates a WinForms TextBox inside WindowThread.Run and checks that its Text reads back, showing
 * controls work on that thread.
 */
using Xunit;

namespace ENVIS.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void WinFormsControlWorksUnderTheDisplay() { WindowThread.Run(WinFormsControlWorksUnderTheDisplay_); }

        void WinFormsControlWorksUnderTheDisplay_()
        {
            using (var box = new System.Windows.Forms.TextBox { Text = "x" })
                Assert.Equal("x", box.Text);
        }
    }
}

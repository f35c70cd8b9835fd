/*
 * Checks NativeMethods.CaptureScreen. One test paints a borderless red form at a known screen
 * spot, captures an area overlapping its top-left corner, and checks the size and the pixels on
 * either side of its edge. The other test expects null for a zero width or height.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ScreenCutter.Tests
{
    public class NativeMethodsTests
    {
        [Fact]
        public void CaptureScreenCopiesTheGivenAreaOfTheScreen()
        {
            // A red form covering screen (100,60) to (180,110); the capture starts 10 pixels
            // left of and above its top-left corner.
            using (Form form = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.Manual,
                Location = new Point(100, 60),
                Size = new Size(80, 50),
                BackColor = Color.Red,
                ShowInTaskbar = false
            })
            {
                form.Show();
                // Pumps messages for about one second (50 × 20 ms) so the form is painted before
                // capturing.
                for (int i = 0; i < 50; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }

                // Bitmap (10,10) is screen (100,60), the form's corner; (39,29) is screen
                // (129,79), still inside.
                using (Bitmap bitmap = NativeMethods.CaptureScreen(90, 50, 40, 30))
                {
                    Assert.Equal(new Size(40, 30), bitmap.Size);
                    int red = Color.Red.ToArgb();
                    Assert.Equal(red, bitmap.GetPixel(10, 10).ToArgb());
                    Assert.Equal(red, bitmap.GetPixel(39, 29).ToArgb());
                    // Pixel 9 on either axis is screen x 99 or y 59, just outside the form.
                    Assert.NotEqual(red, bitmap.GetPixel(9, 10).ToArgb());
                    Assert.NotEqual(red, bitmap.GetPixel(10, 9).ToArgb());
                }
            }
        }

        [Fact]
        public void CaptureScreenGivesNullForAnEmptyArea()
        {
            Assert.Null(NativeMethods.CaptureScreen(10, 10, 0, 20));
            Assert.Null(NativeMethods.CaptureScreen(10, 10, 20, 0));
        }
    }
}

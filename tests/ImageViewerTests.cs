using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALTANOR.Viewer.ImageViewer;
using Xunit;

namespace Tests
{
    public class ImageViewerTests
    {
        [Fact]
        public void ShowFileOpensTheImageInTheViewerWindow()
        {
            ImageViewer viewer = Show(new Bitmap(40, 30));
            try
            {
                Assert.True(viewer.Visible);
                Assert.StartsWith("viewer-test.bmp - ", viewer.Text);
                Assert.Equal(new Size(40, 30), viewer.Image.Size);
                Assert.False(viewer.Controls.OfType<ToolStrip>().Single().Bounds.IntersectsWith(viewer.Controls.OfType<Panel>().Single().Bounds), "the tool bar covers the image");
            }
            finally
            {
                viewer.Close();
            }
        }

        [Fact]
        public void AnImageLargerThanTheScreenOpensAWindowWithinTheWorkingArea()
        {
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            ImageViewer viewer = Show(new Bitmap(workingArea.Width + 300, workingArea.Height + 100));
            try
            {
                Assert.True(workingArea.Contains(viewer.Bounds), viewer.Bounds.ToString());
            }
            finally
            {
                viewer.Close();
            }
        }

        private static ImageViewer Show(Bitmap bitmap)
        {
            string path = Path.Combine(Path.GetTempPath(), "viewer-test.bmp");
            using (bitmap)
            {
                bitmap.Save(path);
            }
            new ImageViewerService().ShowFile(path);
            return Application.OpenForms.OfType<ImageViewer>().Single();
        }
    }
}

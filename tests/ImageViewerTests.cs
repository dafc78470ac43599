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
            string path = Path.Combine(Path.GetTempPath(), "viewer-test.bmp");
            using (Bitmap bitmap = new Bitmap(40, 30))
            {
                bitmap.Save(path);
            }

            new ImageViewerService().ShowFile(path);

            ImageViewer viewer = Application.OpenForms.OfType<ImageViewer>().Single();
            try
            {
                Assert.True(viewer.Visible);
                Assert.StartsWith("viewer-test.bmp - ", viewer.Text);
                Assert.Equal(new Size(40, 30), viewer.Image.Size);
            }
            finally
            {
                viewer.Close();
            }
        }
    }
}

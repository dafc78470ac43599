using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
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

        [Fact]
        public void PrintPrintsAWideImageLandscapeAtTheSizeItIsDrawnAt()
        {
            PreviewPrintController pages = new PreviewPrintController();
            PrintPageEventArgs printed = null;
            Bitmap stripes = new Bitmap(1000, 700);
            using (Graphics graphics = Graphics.FromImage(stripes))
            {
                graphics.Clear(Color.White);
                for (int x = 0; x < stripes.Width; x += 2)
                {
                    graphics.DrawLine(Pens.Black, x, 0, x, stripes.Height);
                }
            }
            ImageViewer viewer = Show(stripes);
            try
            {
                ScannerDataViewerTests.WhileClosingDialogs(() => viewer.Controls.OfType<ToolStrip>().Single().Items["tsbPrint"].PerformClick(),
                    dialog => PrintToPreview(dialog, pages, (sender, e) => printed = e));

                AssertPrintedLandscapeAtTheSizeDrawn(pages, printed, viewer.Image);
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

        /// <summary>
        /// Answers the print dialog (a form of Mono's PrintDialog) with OK, its document's pages drawn
        /// by the preview print controller; page sees each page's event args.
        /// </summary>
        internal static void PrintToPreview(Form dialog, PreviewPrintController pages, PrintPageEventHandler page)
        {
            PrintDocument document = ((PrintDialog)dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Document;
            document.PrintController = pages;
            document.PrintPage += page;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        /// <summary>
        /// An image larger than the margins is printed as its thumbnail at the largest size that fits
        /// them at its own aspect ratio, drawn at that size, so the page's middle row equals the
        /// thumbnail's (one stretched to the margins, or of another size stretched there, differs).
        /// Mono lays the preview of a landscape page out portrait, so the row is compared as far as
        /// the page is wide.
        /// </summary>
        internal static void AssertPrintedLandscapeAtTheSizeDrawn(PreviewPrintController pages, PrintPageEventArgs printed, Image image)
        {
            Assert.True(printed.PageSettings.Landscape);
            Size margins = printed.MarginBounds.Size;
            Size drawn = margins.Width * image.Height > margins.Height * image.Width
                ? new Size(image.Width * margins.Height / image.Height, margins.Height)
                : new Size(margins.Width, image.Height * margins.Width / image.Width);
            Bitmap page = (Bitmap)pages.GetPreviewPageInfo().Single().Image;
            using (Bitmap thumbnail = (Bitmap)image.GetThumbnailImage(drawn.Width, drawn.Height, null, IntPtr.Zero))
            {
                int[] columns = Enumerable.Range(0, Math.Min(page.Width, drawn.Width)).ToArray();
                Assert.Equal(columns.Select(x => thumbnail.GetPixel(x, drawn.Height / 2)), columns.Select(x => page.GetPixel(x, drawn.Height / 2)));
            }
        }
    }
}

using System.Drawing;

namespace TALTANOR.PrintService.Interface
{
    /// <summary>
    /// Prints or previews a bitmap, or pages drawn by page renderers.
    /// </summary>
    public interface IPrintService
    {
        void PrintBmp(string fullFileName);
        void PrintBmp(Bitmap bitmap);
        void PrintPreviewBmp(string fullFileName);
        void PrintPreviewBmp(Bitmap bitmap);
        void PrintPageRenderer(IPageRenderer[] pages);
        void PrintPreviewPageRenderer(IPageRenderer[] pages);
    }
}

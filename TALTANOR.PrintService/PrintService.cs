/*
 * Prints or previews either one bitmap or a sequence of page renderers through the Windows Forms
 * print dialogs. Each public entry point sets the shared state (_pages, _preview and the matching
 * dialog) and then calls PrintImage. PrintImage checks that printers exist, builds a new
 * PrintDocument wired to one of two page handlers, and prints only if the dialog returns OK. The
 * handlers read _image or _pages and _currentpage, and both put an optional shop header from
 * application preferences at the top of each page. Exceptions raised inside PrintImage are shown
 * in a message box and logged, not rethrown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using TALTANOR.PrintService.Interface;
using TALTANOR.Common;
using static TALTANOR.Common.ApplicationPreferences;

namespace TALTANOR.PrintService
{
    public class PrintService : IPrintService
    {
        #region Member Variables

        /// <summary>
        /// Recreated for every request; OnPrintPageRenderer reads its PrintController to tell
        /// preview passes from real printing.
        /// </summary>
        PrintDocument _doc;
        /// <summary>
        /// Chooses which of the two dialogs PrintImage shows.
        /// </summary>
        bool _preview;
        PrintDialog _printDlgSettings;
        PrintPreviewDialog _printpreviewDlgSettings;

        /// <summary>
        /// Null selects image mode in PrintImage; non-null selects the page renderer handler.
        /// </summary>
        IPageRenderer[] _pages;

        /// <summary>
        /// Index into _pages of the next page to draw.
        /// </summary>
        int _currentpage;

        /// <summary>
        /// Source image for doc_PrintImage. This class never disposes it; only scaled copies are
        /// disposed.
        /// </summary>
        Image _image;

        /// <summary>
        /// Used both to measure the header height and to draw the header and page label.
        /// </summary>
        Font _courierFont = new Font("Courier New", 10);

        #endregion


        #region Interface Methods

        public PrintService()
        {
        }

        /// <summary>
        /// The bitmap loaded from the file is disposed when this returns, after the dialog has
        /// closed and any printing has run.
        /// </summary>
        public void PrintBmp(string fullFileName)
        {
            using (Bitmap sourceFile = new Bitmap(fullFileName))
            {
                PrintBmp(sourceFile);
            }
        }

        public void PrintBmp(Bitmap bitmap)
        {
            // Clearing _pages makes PrintImage take the image branch.
            _pages = null;
            _preview = false;
            _printDlgSettings = new PrintDialog();

            PrintImage(bitmap);
        }

        public void PrintPreviewBmp(string fullFileName)
        {
            using (Bitmap sourceFile = new Bitmap(fullFileName))
            {
                PrintPreviewBmp(sourceFile);
            }
        }

        public void PrintPreviewBmp(Bitmap bitmap)
        {
            _pages = null;
            _preview = true;
            _printpreviewDlgSettings = new PrintPreviewDialog();
            _printpreviewDlgSettings.WindowState = FormWindowState.Maximized;

            PrintImage(bitmap);
        }

        public void PrintPageRenderer(IPageRenderer[] pages)
        {
            // An empty array returns without showing a dialog.
            if (pages.Length == 0) return;

            _pages = pages;
            _currentpage = 0;

            _preview = false;

            _printDlgSettings = new PrintDialog();

            // A null image is passed because the renderer branch never reads it.
            PrintImage(null);
        }

        public void PrintPreviewPageRenderer(IPageRenderer[] pages)
        {
            if (pages.Length == 0) return;
            _pages = pages;
            _currentpage = 0;

            _preview = true;

            _printpreviewDlgSettings = new PrintPreviewDialog();
            _printpreviewDlgSettings.WindowState = FormWindowState.Maximized;

            PrintImage(null);
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Print the image.
        /// </summary>
        /// <param name="image">The image to print.</param>
        private void PrintImage(Image image)
        {

            //////Don't attempt to print if there are no printers installed
            try
            {
                // Returns before creating a document when no printer is installed, so neither
                // dialog is ever shown.
                if (PrinterSettings.InstalledPrinters.Count == 0)
                {
                    MessageBox.Show(CommonStrings.Text_NoPrinters_Installed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Logger.WriteLine("There are no installed printers on the machine.");
                    return;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(CommonStrings.Text_InstalledPrinterError, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.WriteLine("There was an issue attempting to determine installed printers " + exc.Message);
                return;
            }

            try
            {
                _doc = new PrintDocument();

                if (_pages != null)
                {
                    _doc.PrintPage += new PrintPageEventHandler(OnPrintPageRenderer);
                }
                else
                {
                    _doc.PrintPage += new PrintPageEventHandler(doc_PrintImage);

                    _image = image;
                    // A wider-than-tall image switches the page to landscape before the dialog
                    // opens, so the margins that reach doc_PrintImage are those of the turned
                    // page.
                    if (image.Width > image.Height)
                    {
                        _doc.DefaultPageSettings.Landscape = true;
                    }
                }

                // BeginPrint runs at the start of every pass over the document, both the preview
                // rendering and the later real print.
                _doc.BeginPrint += new PrintEventHandler(doc_BeginPrint);

                if (_preview)
                {
                    _printpreviewDlgSettings.Document = _doc;

                    // if the user clicks print, then begin printing
                    if (_printpreviewDlgSettings.ShowDialog() == DialogResult.OK)
                    {
                        // Accepting the preview prints the same document again, so the page
                        // handlers run a second time.
                        _doc.Print();
                    }
                    _printpreviewDlgSettings.Dispose();
                }
                else
                {
                    _printDlgSettings.Document = _doc;

                    // if the user clicks print, then begin printing
                    if (_printDlgSettings.ShowDialog() == DialogResult.OK)
                    {
                        _doc.Print();
                    }
                    _printDlgSettings.Dispose();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(CommonStrings.Text_PrintingException, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.WriteLine("An exception occurred when attempting to connect to a default printer " + exc.Message);
            }
        }

        #region OnPrint Events

         #region Default Image Print Event
        /// <summary>
        /// Fits the image inside the margin bounds without enlarging it, then draws it below the
        /// optional header.
        /// </summary>
        private void doc_PrintImage(object sender, PrintPageEventArgs e)
        {
            Image image = _image;

            Rectangle rect;
            Size size;
            int width;
            int height;
            int top = 0;

            string shopHeader;

            // The side that the margin bounds cut most sets the scale of the other, so the aspect
            // ratio is kept; e.g. a 2000x500 image in 750x1000 margins draws at 750x187.
            if (image.Size.Width > e.MarginBounds.Width)
            {
                width = e.MarginBounds.Width;
            }
            else
            {
                width = _image.Size.Width;
            }

            if (image.Size.Height > e.MarginBounds.Height)
            {
                height = e.MarginBounds.Height;
            }
            else
            {
                height = _image.Size.Height;
            }

            if (width * image.Size.Height > height * image.Size.Width)
            {
                width = image.Size.Width * height / image.Size.Height;
            }
            else
            {
                height = image.Size.Height * width / image.Size.Width;
            }

            size = new Size(width, height);

            top = 0;
            // The header is rebuilt on every page, so preferences are reloaded each time.
            shopHeader = buildShopHeader();
            
            if (shopHeader.Length > 0)
            {
                     SizeF stringSize = e.Graphics.MeasureString(shopHeader, _courierFont);
                     // The image starts below the header plus the height of one extra line, which
                     // leaves a blank gap. The values are rounded to whole pixels through Int16.
                     top = Convert.ToInt16(stringSize.Height);
                     top += Convert.ToInt16((e.Graphics.MeasureString(Environment.NewLine, _courierFont)).Height);
            }
         
            // The image is placed at x 0. The margins limit only its size, not its position.
            rect = new Rectangle(new Point(0, top), size);
          
            if (width != image.Size.Width || height != image.Size.Height)
            {
                // Built at the size it is drawn at: in landscape the margins are already those of
                // the turned page.
                image = image.GetThumbnailImage(width, height, null, IntPtr.Zero);
            }

            if (shopHeader.Length > 0) {  e.Graphics.DrawString(shopHeader, _courierFont, Brushes.Black, 0, 0); }
            e.Graphics.DrawImage(image, rect);
            // Only the scaled copy made above is disposed; the original still belongs to the
            // caller.
            if (image != _image)
            {
                image.Dispose();
            }
        }
        #endregion
        #region Default Page Renderer Print Event

        /// <summary>
        /// Draws one renderer per page event and uses HasMorePages to walk through _pages.
        /// </summary>
        private void OnPrintPageRenderer(object sender, PrintPageEventArgs e)
        {
            int bottom = 0;
            int height;

            string shopHeader;

            shopHeader = buildShopHeader();

            if (shopHeader.Length > 0)
            {
                    SizeF stringSize = e.Graphics.MeasureString(shopHeader, _courierFont);
                    bottom = Convert.ToInt16(stringSize.Height);
                    bottom += Convert.ToInt16((e.Graphics.MeasureString(Environment.NewLine, _courierFont)).Height);
                    // The renderer gets the full page height minus the header offset, and the full
                    // page width.
                    height = e.PageBounds.Height - bottom;

                    e.Graphics.DrawString(shopHeader, _courierFont, Brushes.Black, 0, 0);
                    // The page label is drawn on the header's first line, starting at x equal to
                    // the margin width.
                    e.Graphics.DrawString(string.Format("Page {0} of {1}", _currentpage + 1, _pages.Length), _courierFont, Brushes.Black, e.MarginBounds.Width, 0);
            }
            else
            {
                    bottom = 0;
                    height = e.PageBounds.Height;
            }
          
            int width = e.PageBounds.Width;
            Size size = new Size(width, height);

            Rectangle rect = new Rectangle(new Point(0, bottom), size);

            IPageRenderer page = _pages[_currentpage];

            // Renderers are expected to be sized to the full page bounds. This check runs only in
            // debug builds.
            System.Diagnostics.Debug.Assert((e.PageBounds.Width == page.ImageSize.Width)
                && (e.PageBounds.Height == page.ImageSize.Height), "Print Size Mismatch.");

            page.Draw(e.Graphics, rect);

            if (_currentpage == _pages.Length - 1)
            {
                e.HasMorePages = false;

                // only reset current page/pages if not in preview mode.
                if (!_doc.PrintController.IsPreview)
                {
                    // In preview, the pages are kept so the real print after the dialog's OK can
                    // draw them again. doc_BeginPrint then resets the index.
                    _currentpage = 0;
                    _pages = null;
                }
            }
            else
            {
                // For example, with 3 pages the index goes 0, 1, 2, and the page drawn at index 2
                // ends the job.
                e.HasMorePages = true;
                _currentpage++;
            }
        }

        private void doc_BeginPrint(object sender, PrintEventArgs e)
        {
            // Restarts each pass at the first page, whatever index an earlier pass left behind.
            _currentpage = 0;
        }
        #endregion

        #region Build Shop Header - Helper Private Method

        /// <summary>
        /// Returns an empty string when the preference is off, and callers use that empty string to
        /// skip the header.
        /// </summary>
        private string buildShopHeader()
        {
            string shopHeader = "";
            // load the preferences to find if the customer requires any print header
            Preferences.LoadApplicationPreferences();
            if (Preferences.PrintShopHeader)
            {
                shopHeader = Preferences.getShopHeader();
            }
            return (shopHeader);
        }



        #endregion

        #endregion

        #endregion
    }
}

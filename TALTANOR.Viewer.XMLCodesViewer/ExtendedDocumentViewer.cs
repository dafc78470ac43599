using System;
using System.Windows.Controls;
using System.Windows.Documents;

namespace TALTANOR.Viewer.XMLCodesViewer
{
    /// <summary>
    /// A DocumentViewer whose print command offers a page range and closes the hosting preview
    /// window after printing.
    /// </summary>
    public class ExtendedDocumentViewer : DocumentViewer
    {
        protected override void OnPrintCommand()
        {
            try
            {
                // Without UserPageRangeEnabled the dialog never reports UserPages, so the whole
                // document would always print.
                var dialog = new PrintDialog { UserPageRangeEnabled = true };

                // Disable the DocumentViewer while the PrintDialog is shown
                IsEnabled = false;

                // Show the PrintDialog
                if (dialog.ShowDialog() == true)
                {
                    // User selected Print, so create a paginator for the selected page range
                    DocumentPaginator paginator = Document.DocumentPaginator;

                    // Only a user range wraps the paginator. All other selections print the
                    // document's own paginator.
                    if (dialog.PageRangeSelection == PageRangeSelection.UserPages)
                    {
                        paginator = new PageRangeDocumentPaginator(Document.DocumentPaginator, dialog.PageRange);
                    }
                    dialog.PrintDocument(paginator, "DortaTro Codes");

                    // Print the document
                    // Close the PrintPreviewView
                    if (Parent is PrintPreviewView) (Parent as PrintPreviewView).Close();
                }
                else
                {
                    // User selected Cancel - enable the DocumentViewer
                    IsEnabled = true;
                }
            }
            catch (Exception)
            {
                // The print failed: the viewer is enabled again, as after Cancel.
                IsEnabled = true;
            }
        }
    }
}

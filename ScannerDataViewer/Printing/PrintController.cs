using System.Collections.Generic;
using TALTANOR.PrintService;
using TALTANOR.PrintService.Interface;


namespace DortaTro.ScannerDataViewer.Printing
{
    /// <summary>
    /// Collects page renderers and passes them to the print service as one array, in the order they
    /// were added. Print and PrintPreview do nothing until at least one renderer is added.
    /// </summary>
    class PrintController
    {
        private List<IPageRenderer> pageRenderers = new List<IPageRenderer>();
        private IPrintService printService = new PrintService();

        public void AddPageRenderer(IPageRenderer pageRenderer)
        {
            pageRenderers.Add(pageRenderer);
        }

        /// <summary>
        /// Prints the list of page renderers added using AddPageRenderer method
        /// </summary>
        public void Print()
        {
            if (pageRenderers.Count > 0)
            {
                printService.PrintPageRenderer(pageRenderers.ToArray());
            }
        }

        /// <summary>
        /// Shows the Print preview of the list of page renderers added using AddPageRenderer method
        /// </summary>
        public void PrintPreview()
        {
            if (pageRenderers.Count > 0)
            {
                printService.PrintPreviewPageRenderer(pageRenderers.ToArray());
            }
        }
    }
}

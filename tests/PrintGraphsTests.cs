using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DortaTro.Scanner.DataDisplay;
using DortaTro.Scanner.Graphs;
using DortaTro.ScannerDataViewer;
using Xunit;
using static Tests.ScannerDataViewerTests;
using Settings = ScannerDataViewer.Properties.Settings;

namespace Tests
{
    /// <summary>
    /// File > Print Graphs and Print Preview. Mono lays out pages only for an installed printer, so
    /// these need a print queue (the cups-pdf one, see README); the pages are drawn by the preview
    /// print controller and never sent to it.
    /// </summary>
    public class PrintGraphsTests
    {
        [Fact]
        public void PrintPreviewShowsSevenGraphsAtThreePerPageInPrintColours()
        {
            ApplicationController controller = SevenGraphs();
            Color display = controller.DataDisplaySystem.SharedGraphProperties.GetColor(GraphPropertiesOptions.BackgroundColor);

            List<double[]> pages = Print(controller, true, 3, 7);

            Assert.Equal(new[] { 3, 3, 1 }, pages.Select(page => page.Count(share => share > 0)));
            Assert.All(pages.SelectMany(page => page), share => Assert.True(share < 0.5, "a graph drawn on black"));
            Assert.Equal(display, controller.DataDisplaySystem.SharedGraphProperties.GetColor(GraphPropertiesOptions.BackgroundColor));
        }

        [Fact]
        public void PrintGraphsPrintsThePagesOnThePrinter()
        {
            Assert.Equal(3, Print(SevenGraphs(), false, 3, 7).Count);
        }

        [Fact]
        public void CancellingTheChooserPrintsNothingAndGraphsPerPageIsRemembered()
        {
            ApplicationController controller = SevenGraphs();
            Settings.Default.GraphsPerPage = 3;
            Settings.Default.Save();
            Print(controller, true, 2, 7);
            Settings.Default.Reload();
            decimal shown = 0;

            List<string> dialogs = WhileClosingDialogs(() => controller.PrintGraphs(null, true), dialog =>
            {
                foreach (NumericUpDown graphsPerPage in Find<NumericUpDown>(dialog))
                {
                    shown = graphsPerPage.Value;
                    graphsPerPage.Value = 5;
                }
            });

            Assert.Equal(new[] { "Print Graphs" }, dialogs);
            Assert.Equal(2, shown);
            Settings.Default.Reload();
            Assert.Equal(2, Settings.Default.GraphsPerPage);
        }

        [Fact]
        public void AFullLastPageIsFollowedByNoBlankPage()
        {
            Assert.Equal(2, Print(SevenGraphs(), true, 3, 6).Count);
        }

        private static ApplicationController SevenGraphs()
        {
            ApplicationController controller = Controller();
            string pids = string.Concat(Enumerable.Range(0, 7).Select(i => string.Format("<pid name='Pid {0}' index='{0}'><sample>0</sample><sample>{1}</sample></pid>", i, i + 1)));
            Load(controller, WriteFile("seven.pids", Encoding.UTF8.GetBytes("<pids-collection>" + pids + "</pids-collection>")));
            return controller;
        }

        /// <summary>
        /// Prints (or previews) the first graphs of the chooser at graphsPerPage a page, with the
        /// pages drawn by the preview print controller. For each page it returns the share of dark
        /// pixels across the middle of each third: none on an empty third, a few (axis and line)
        /// for a graph in print colours.
        /// </summary>
        private static List<double[]> Print(ApplicationController controller, bool printPreview, int graphsPerPage, int graphs)
        {
            PreviewPrintController pages = new PreviewPrintController();
            WhileClosingDialogs(() => controller.PrintGraphs(null, printPreview), dialog =>
            {
                if (dialog is DataItemChooserDialog)
                {
                    Find<NumericUpDown>(dialog).Single().Value = graphsPerPage;
                    CheckedListBox items = Find<CheckedListBox>(dialog).Single();
                    for (int i = graphs; i < items.Items.Count; i++)
                    {
                        items.SetItemChecked(i, false);
                    }
                    ((Button)dialog.AcceptButton).PerformClick();
                }
                else if (dialog is PrintPreviewDialog && printPreview)
                {
                    PrintDocument document = ((PrintPreviewDialog)dialog).Document;
                    document.PrintController = pages;
                    document.Print();
                }
                else if (dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog) is PrintDialog printDialog)
                {
                    // The printer's dialog (a form of Mono's PrintDialog): its document is printed.
                    printDialog.Document.PrintController = pages;
                    ((Button)dialog.AcceptButton).PerformClick();
                }
            });
            return pages.GetPreviewPageInfo().Select(page =>
            {
                Bitmap image = (Bitmap)page.Image;
                return Enumerable.Range(0, 3).Select(third => Enumerable.Range(0, image.Width)
                    .Count(x => image.GetPixel(x, image.Height * (2 * third + 1) / 6).GetBrightness() < 0.5) / (double)image.Width).ToArray();
            }).ToList();
        }
    }
}

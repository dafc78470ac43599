/*
 * Prints a page of graphs, each with a centred title above it. AddGraph appends a title and a
 * graph renderer to two parallel lists, and Draw later lays them out from top to bottom. The page
 * height is divided by the configured graphs per page, not by the number added, so a partly filled
 * page leaves its lower slots blank.
 */
using System.Collections.Generic;
using System.Drawing;
using DortaTro.Scanner.DataDisplay;
using TALTANOR.PrintService.Interface;
using DortaTro.Scanner.Graphs;
using ScannerDataViewer.Properties;

namespace DortaTro.ScannerDataViewer.Printing
{
    class GraphPageRenderer : IPageRenderer
    {
        /// <summary>
        /// Subtracted from both the width and the height of each graph slot.
        /// </summary>
        private const int PRINT_AREA_MARGIN = 20; // Space allowed between the print area and the graphs.

        private readonly int graphsPerPage;

        private readonly ViewerDataDisplaySystem displaySystem;

        readonly List<string> titles = new List<string>();
        readonly List<GraphRenderer> graphRenderers = new List<GraphRenderer>();

        public GraphPageRenderer(int graphsPerPage, ViewerDataDisplaySystem displaySystem)
        {
            this.graphsPerPage = graphsPerPage;
            this.displaySystem = displaySystem;
        }

        public void AddGraph(string title, GraphRenderer graphRenderer)
        {
            titles.Add(title);
            graphRenderers.Add(graphRenderer);
        }

        #region IPageRenderer Members

        public bool UseScaling
        {
            get { return false; }
        }

        public Rectangle ImageSize
        {
            get { return Rectangle.Empty; }
        }

        public int GraphsOnPage
        {
            get
            {
                return graphRenderers.Count;
            }
        }

        // Draw the graph on the page at the given area.
        public void Draw(Graphics graphics, Rectangle area)
        {
            Font titleFont = Settings.Default.GraphPrintingFont;
            // For example, an area 1000 high with 4 graphs per page gives slots of 250, and each
            // graph area is 230 high before the title's height is taken off.
            int graphHeight = area.Height / graphsPerPage;

            for (int i = 0; i < titles.Count; i++)
            {
                Rectangle graphArea = new Rectangle(area.Left,
                                    area.Top + i * graphHeight,
                                    area.Width - PRINT_AREA_MARGIN, // allow 2 mm either side
                                    graphHeight - PRINT_AREA_MARGIN); // allow 2mm above and below each graph

                SizeF titleSize = graphics.MeasureString(titles[i], titleFont);
                // The title is centred in the narrowed width and drawn at the top of the slot; the
                // graph area then moves down by the title's height.
                graphics.DrawString(titles[i], titleFont, Brushes.Black, graphArea.Left + (graphArea.Width - titleSize.Width) / 2, graphArea.Top);
                graphArea.Y += (int)titleSize.Height;
                graphArea.Height -= (int)titleSize.Height;

                graphRenderers[i].DrawGraph(graphics, graphArea);
            }
        }
        #endregion

    }
}

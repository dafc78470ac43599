/*
 * Swaps the graph colours for a print palette while UsePrintingColors is set, and otherwise
 * returns the colours that the base SharedGraphProperties gives.
 */
using System.Drawing;
using DortaTro.Scanner.Graphs;
using DortaTro.Scanner.Graphs.SimpleClient;

namespace ScannerDataViewer
{
    /// <summary>
    /// The viewer's shared graph properties. While UsePrintingColors is set, graphs draw dark on a
    /// white background.
    /// </summary>
    public class ViewerSharedGraphProperties : SharedGraphProperties
    {
        public bool UsePrintingColors { get; set; }

        public override Color GetColor(GraphPropertiesOptions option)
        {
            if (UsePrintingColors)
            {
                switch (option)
                {
                    case GraphPropertiesOptions.BackgroundColor:
                        return Color.White;
                    case GraphPropertiesOptions.GridLinesColor:
                        return Color.LightGray;
                    case GraphPropertiesOptions.PlotColor:
                    case GraphPropertiesOptions.AxesColor:
                        return Color.Black;
                }
            }
            // Print mode replaces only the four options listed in the switch. Any other option
            // falls through to the base colour, even when UsePrintingColors is set.
            return base.GetColor(option);
        }
    }
}

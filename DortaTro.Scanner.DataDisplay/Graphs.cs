/*
 * Plots one data source's samples as a line graph with GDI+. GraphRenderer reads samples through
 * IGraphDataSource, and reads colours, grid and markers through SimpleGraphProperties. A
 * SimpleGraphProperties looks each colour up in its own table first and falls back to a
 * SharedGraphProperties that several graphs can share. The FirstSample and SampleInterval window
 * sets which samples DrawGraph scales and draws. DrawGraph paints background, grid, axes and
 * labels, then the data line, markers and cursor, so later items cover earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using DortaTro.Scanner.Graphs.SimpleClient;

namespace DortaTro.Scanner.Graphs
{
    public enum GraphPropertiesOptions
    {
        CursorColor,
        BackgroundColor,
        PlotColor,
        AxesColor,
        GridLinesColor,
        TriggerFiredMarkerColor,
        Marker1,
        /// <summary>
        /// Has no entry in the shared default table. StoredUnder redirects its lookups to
        /// TriggerFiredMarkerColor in both the per-graph and the shared tables, so changing that
        /// option recolours Marker2 markers.
        /// </summary>
        Marker2
    }

    public enum MarkerOrientation
    {
        Negative
    }

    /// <summary>
    /// The samples one graph plots.
    /// </summary>
    public interface IGraphDataSource
    {
        string DataSourceName { get; }

        int SampleCount { get; }

        double GetSample(int index);
    }

    /// <summary>
    /// Draws one data source as a line graph with its grid, axes, markers and cursor. By default the
    /// whole recording is drawn and no cursor.
    /// </summary>
    public class GraphRenderer
    {
        /// <summary>
        /// Gives nine interior lines each way, placed at tenths of the plot by integer division.
        /// For example, a 500 px wide plot gets lines at 50, 100 … 450 px from its left edge.
        /// </summary>
        private const int GRID_DIVISIONS = 10;
        private readonly SimpleGraphProperties properties;
        private readonly IGraphDataSource dataSource;
        private readonly Font font;

        public GraphRenderer(SimpleGraphProperties properties, IGraphDataSource dataSource, Font font)
        {
            this.properties = properties;
            this.dataSource = dataSource;
            this.font = font;
            FirstSample = 0;
            // By default the window spans the whole recording. With 101 samples the interval is
            // 100 steps, so index 0 sits on the left edge and index 100 on the right. Max keeps
            // the interval at 1 for zero or one sample, because XOf divides by it.
            SampleInterval = Math.Max(1, dataSource.SampleCount - 1);
            CursorPosition = -1;
        }

        public int FirstSample { get; set; }

        /// <summary>
        /// Counts steps between samples, not samples: FirstSample + SampleInterval is the index
        /// drawn at the right edge.
        /// </summary>
        public int SampleInterval { get; set; }

        public int CursorPosition { get; set; }

        public void DrawGraph(Graphics graphics, Rectangle area)
        {
            using (Brush background = new SolidBrush(properties.GetColor(GraphPropertiesOptions.BackgroundColor)))
            {
                graphics.FillRectangle(background, area);
            }

            // Clamps the window's right end to the last real sample. With no samples this is -1,
            // so the loops do nothing and only the background, grid, axes and the labels -1 and 1
            // are drawn.
            int lastSample = Math.Min(dataSource.SampleCount - 1, FirstSample + SampleInterval);
            double minimum = 0, maximum = 0;
            for (int index = FirstSample; index <= lastSample; index++)
            {
                double sample = dataSource.GetSample(index);
                // The first visible sample seeds both extremes, so the range comes only from the
                // samples on show and not from the initial 0.
                minimum = index == FirstSample ? sample : Math.Min(minimum, sample);
                maximum = index == FirstSample ? sample : Math.Max(maximum, sample);
            }
            // A flat signal would give a zero range and a division by zero when scaling. Widening
            // the range by 1 each way centres the line: if every sample is 5, the range becomes 4
            // to 6 and the line sits at mid-height.
            if (maximum - minimum < double.Epsilon)
            {
                minimum -= 1;
                maximum += 1;
            }

            string maximumText = maximum.ToString("G5", CultureInfo.CurrentCulture);
            string minimumText = minimum.ToString("G5", CultureInfo.CurrentCulture);
            // The plot starts to the right of the wider of the two labels plus a 4 px margin, and
            // keeps 4 px on every other side.
            int labelWidth = (int)Math.Max(graphics.MeasureString(maximumText, font).Width, graphics.MeasureString(minimumText, font).Width);
            Rectangle plot = new Rectangle(area.Left + labelWidth + 4, area.Top + 4, area.Width - labelWidth - 8, area.Height - 8);
            if (plot.Width <= 0 || plot.Height <= 0)
            {
                return;
            }

            if (properties.DisplayGrid)
            {
                using (Pen grid = new Pen(properties.GetColor(GraphPropertiesOptions.GridLinesColor)))
                {
                    for (int division = 1; division < GRID_DIVISIONS; division++)
                    {
                        int x = plot.Left + plot.Width * division / GRID_DIVISIONS;
                        int y = plot.Top + plot.Height * division / GRID_DIVISIONS;
                        graphics.DrawLine(grid, x, plot.Top, x, plot.Bottom);
                        graphics.DrawLine(grid, plot.Left, y, plot.Right, y);
                    }
                }
            }

            Color axesColor = properties.GetColor(GraphPropertiesOptions.AxesColor);
            using (Pen axes = new Pen(axesColor))
            using (Brush text = new SolidBrush(axesColor))
            {
                graphics.DrawLine(axes, plot.Left, plot.Top, plot.Left, plot.Bottom);
                graphics.DrawLine(axes, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                // The maximum label aligns with the plot's top. The minimum label sits one font
                // height above the bottom, so both labels stay beside the plot's vertical span.
                graphics.DrawString(maximumText, font, text, area.Left, plot.Top);
                graphics.DrawString(minimumText, font, text, area.Left, plot.Bottom - font.Height);
            }

            List<PointF> points = new List<PointF>();
            for (int index = FirstSample; index <= lastSample; index++)
            {
                // Maps the minimum to plot.Bottom and the maximum to plot.Top. With a range of 0
                // to 10 and a 200 px tall plot, a sample of 5 lands 100 px above the bottom.
                points.Add(new PointF(XOf(index, plot), (float)(plot.Bottom - (dataSource.GetSample(index) - minimum) * plot.Height / (maximum - minimum))));
            }
            using (Pen line = new Pen(properties.GetColor(GraphPropertiesOptions.PlotColor)))
            {
                // DrawLines needs at least two points, so a single visible sample is drawn as a
                // level line across the whole plot.
                if (points.Count > 1)
                {
                    graphics.DrawLines(line, points.ToArray());
                }
                else if (points.Count == 1)
                {
                    graphics.DrawLine(line, plot.Left, points[0].Y, plot.Right, points[0].Y);
                }
            }

            // Markers are drawn in the order they were added and after the data line. The cursor
            // comes last, so it paints over both.
            foreach (SimpleGraphMarker marker in properties.Markers)
            {
                if (marker.Visible)
                {
                    DrawVerticalLine(graphics, properties.GetColor(marker.ColorOption), marker.Position, plot);
                }
            }
            DrawVerticalLine(graphics, properties.GetColor(GraphPropertiesOptions.CursorColor), CursorPosition, plot);
        }

        private float XOf(int sampleIndex, Rectangle plot)
        {
            // Casting to float before the multiply and divide keeps positions that fall between
            // pixels. With FirstSample 0, an interval of 100 and a 500 px plot, index 50 maps to
            // 250 px right of plot.Left.
            return plot.Left + (float)(sampleIndex - FirstSample) * plot.Width / SampleInterval;
        }

        private void DrawVerticalLine(Graphics graphics, Color color, int sampleIndex, Rectangle plot)
        {
            // Lines outside the samples on show, such as the cursor at -1, are not drawn.
            if (sampleIndex >= FirstSample && sampleIndex <= FirstSample + SampleInterval)
            {
                using (Pen pen = new Pen(color))
                {
                    float x = XOf(sampleIndex, plot);
                    graphics.DrawLine(pen, x, plot.Top, x, plot.Bottom);
                }
            }
        }
    }
}

namespace DortaTro.Scanner.Graphs.SimpleClient
{
    /// <summary>
    /// Colours and grid shared by every graph. Marker2, the trigger marker, takes the trigger fired
    /// marker colour.
    /// </summary>
    public class SharedGraphProperties
    {
        private readonly Dictionary<GraphPropertiesOptions, Color> colors = new Dictionary<GraphPropertiesOptions, Color>
        {
            { GraphPropertiesOptions.CursorColor, Color.Red },
            { GraphPropertiesOptions.BackgroundColor, Color.Black },
            { GraphPropertiesOptions.PlotColor, Color.Lime },
            { GraphPropertiesOptions.AxesColor, Color.White },
            { GraphPropertiesOptions.GridLinesColor, Color.DimGray },
            { GraphPropertiesOptions.TriggerFiredMarkerColor, Color.Yellow },
            { GraphPropertiesOptions.Marker1, Color.Orange }
        };

        public bool DisplayGrid { get; set; }

        public virtual Color GetColor(GraphPropertiesOptions option)
        {
            // Every named option resolves: the seven stored options directly, and Marker2 through
            // StoredUnder.
            return colors[StoredUnder(option)];
        }

        /// <summary>
        /// The option a colour is stored under: Marker2's is the trigger fired marker colour.
        /// </summary>
        internal static GraphPropertiesOptions StoredUnder(GraphPropertiesOptions option)
        {
            return option == GraphPropertiesOptions.Marker2 ? GraphPropertiesOptions.TriggerFiredMarkerColor : option;
        }

        public void SetColor(GraphPropertiesOptions option, Color color)
        {
            colors[option] = color;
        }
    }

    /// <summary>
    /// One graph's properties: its own colours where set, otherwise the shared ones, and its markers.
    /// </summary>
    public class SimpleGraphProperties
    {
        private readonly SharedGraphProperties sharedProperties;
        private readonly Dictionary<GraphPropertiesOptions, Color> colors = new Dictionary<GraphPropertiesOptions, Color>();
        private readonly List<SimpleGraphMarker> markers = new List<SimpleGraphMarker>();

        public SimpleGraphProperties(SharedGraphProperties sharedProperties)
        {
            this.sharedProperties = sharedProperties;
        }

        public bool DisplayGrid
        {
            // Reads the shared setting on each access, so toggling it changes the next draw of
            // every graph built on that shared object.
            get { return sharedProperties.DisplayGrid; }
        }

        public IEnumerable<SimpleGraphMarker> Markers
        {
            get { return markers; }
        }

        public Color GetColor(GraphPropertiesOptions option)
        {
            Color color;
            // Tries this graph's own table first, under the same redirected key, and otherwise
            // falls back to the shared properties. A per-graph colour therefore overrides only
            // this graph, while shared changes reach every graph that has no override.
            return colors.TryGetValue(SharedGraphProperties.StoredUnder(option), out color) ? color : sharedProperties.GetColor(option);
        }

        public void SetColor(GraphPropertiesOptions option, Color color)
        {
            colors[option] = color;
        }

        public void AddMarker(SimpleGraphMarker marker)
        {
            markers.Add(marker);
        }
    }

    /// <summary>
    /// A vertical line at a sample index, drawn in the colour of its option.
    /// </summary>
    public class SimpleGraphMarker
    {
        public SimpleGraphMarker(GraphPropertiesOptions colorOption, MarkerOrientation orientation, int position, SharedGraphProperties properties)
        {
            ColorOption = colorOption;
            Position = position;
            Visible = true;
        }

        public GraphPropertiesOptions ColorOption { get; private set; }

        public int Position { get; set; }

        public bool Visible { get; set; }
    }
}
